using System;
using Melnevik;

// Runs MyAnalysis (Simple mode) and EEGAnalysis (spike count) on small made-up traces and prints
// the result rows as the program's windows print them. No licence is set, so the values show "!".
class TraceExample
{
    static void Main()
    {
        var my = new MyAnalysis();
        my.VScale[0] = 0.5;
        int[] trace = { 0, 0, 0, 0, 0, -10, -20, -30, -40, -50, -40, -30, -20, -10, 0, 10, 20, 30, 20, 10, 0 };
        my.SamplePoint[my.PA].n = 2;     // marker A
        my.SamplePoint[my.PB].n = 17;    // marker B
        my.DoAnalysis(trace, 0);         // 0 = Simple
        for (int i = 0; i <= my.AnalysisSetting.ResultNumber; i++)
            Print(my.Result[i].Text, my.Result[i].Show, my.Result[i].Data);

        var eeg = new EEGAnalysis();
        eeg.VScale[0] = 0.5;
        eeg.TA = 2; eeg.TB = 20;         // analysis window, sample indices
        eeg.VC = 10; eeg.VD = 50;        // crossing and peak levels, raw counts
        int[] spikes = { 0, 0, 0, 20, 80, 30, 5, 0, 15, 40, 20, 5, 0, 25, 60, 9, 0, 0, 0, 0, 0, 0 };
        eeg.DoAnalysis_SpikeCount(spikes);
        for (int i = 0; i <= eeg.AnalysisSetting.ResultNumber; i++)
            Print(eeg.Result[i].Text, eeg.Result[i].Show, eeg.Result[i].Data);
        Console.WriteLine();
    }

    // Show above 0 prints the label; 1 (and 4, the error display) adds the value cut to 0.1, 3 adds "!".
    static void Print(string text, int show, double data)
    {
        if (show > 0) Console.Write(text.Replace("\r\n", Environment.NewLine));
        if (show == 1 || show == 4) Console.Write((long)(data * 10) / 10.0);
        if (show == 3) Console.Write("!");
    }
}
