/*
 * Loads spike recordings from binary files into a SpikeFileBuffer, turns the per-sample spike
 * flags into a peri-stimulus time histogram, derives statistics from it and draws histogram,
 * count-distribution, interval and block-colour graphs onto bitmaps. OpenPSTHfile reads the header
 * and hands the file to a loader, which keeps the raw bytes per trial in Data and sums, in buf,
 * the samples whose byte shares a bit with CurrentChannelNumber. psth must then rebuild buf and
 * PSTH from Data for trials TrialFrom..TrialTo before StandardAnalysis, SpinalAnalysis,
 * MultiEventAnalysis or DrawPSTH read PSTH. The analysis methods write labelled rows into
 * PSTHResult from index 5 upward and leave PSTHResultNumbers at the last index written. Instance
 * fields such as PSTHMode, Timefrom, TimeTo, ISIFrom/ISITo and FreqFrom/FreqTo are settings the
 * caller assigns before the refresh methods run.
 */
using System;
using System.Linq;
using System.IO;
using System.Drawing;

namespace Melnevik
{
    public class PSTHControl
    {
        /// <summary>
        /// One row of the results list: Show picks how the row is rendered, Save whether it is
        /// exported under SaveText, and StringData carries a text value such as a comma-separated
        /// list when Data alone is not enough.
        /// </summary>
        public struct PSTHResults  //解析一覧に表示させる項目
        {
            public double Data;       //データ
            public string Text;       //表示名
            /// <summary>
            /// SpinalAnalysis also writes -1 here for its per-trial rows, which are exported but
            /// fall outside the listed codes.
            /// </summary>
            public int Show;          //表示フラグ（０：表記無し　１：通常表記　２：NULL表記　３：パスワード[***]　４：パスワード[文字列]）
            public int Save;          //セーブフラグ（０：しない　１：する）
            public string SaveText;   //エクスポート時の表示
            public string StringData; //データ[文字列]
        }

        //Ｐｓｔｈ解析結果数
        public int PSTHResultNumbers = 0;  //表示数
        /// <summary>
        /// Set by OpenPSTHfile to -1 when the header's version pair is not recognised, otherwise to
        /// 1 or 2.
        /// </summary>
        public int PSTHFileVersion = 0;
        /// <summary>
        /// Multiplied by 1000 to get sample indexes; FrequencyRefresh uses both ends, while
        /// SpectrogrammRefresh uses only Timefrom for its start and shows TimeTo only in its title.
        /// </summary>
        public int Timefrom = 0;
        public int TimeTo = 0;


        //PSTH解析モード
        public int PSTHMode = 0;  //0:Standard PSTH,2:Spinal PSTH

        //Ｐｓｔｈ解析結果構造体
        public PSTHResults[] PSTHResult = new PSTHResults[1000];

        //OKSave OK/Q出力関連
        public int OKSave = 0;

        //脊髄用パラメータ設定値
        public int SpinalSpontanuse = 0;

        /// <summary>
        /// Inclusive interval range plotted by ISIRefresh; both ends index the 5000-entry ISI
        /// array, and the plot reads ISI[ISITo], so ISITo must stay below 5000.
        /// </summary>
        public int ISIFrom = 0;
        public int ISITo = 0;

        /// <summary>
        /// Inclusive range of per-window spike counts (labelled Hz on the axis) plotted by
        /// FrequencyRefresh and SpectrogrammRefresh; they index rows of 500 and 401 entries, so
        /// FreqTo must stay within 400.
        /// </summary>
        public int FreqFrom = 0;
        public int FreqTo = 0;

        //構造体定義
        //スパイク発火頻度のデータ読み込み保存バッファ
        public struct SpikeFileBuffer
        {
            /// <summary>
            /// OpenPSTHfileV0 and OpenPSTHfileV1 set TimeFrom to 0 and TimeTo to RecoringTime.
            /// </summary>
            public int TimeFrom;            //Time Window Start(-1:use bin value)
            public int TimeTo;              //Time Window End(-1 :use bin value)
            /// <summary>
            /// Read from the header; DrawPSTH divides it by 10 and by BinSize to size its
            /// horizontal scale bar, and OpenPSTHfileV1 overwrites it with RecoringTime when it
            /// reads a short file as one trial.
            /// </summary>
            public int TrialPeriod;
            /// <summary>
            /// Number of sample bytes per trial: the whole file length for a -Spike.bin file, and
            /// the bytes after FileOffset for a single-trial SBC file.
            /// </summary>
            public int RecoringTime;
            /// <summary>
            /// The V0 and V1 loaders lower this when the file is shorter than the header claims and
            /// also rewrite the stored count in the file.
            /// </summary>
            public int TrialNumbers;        //Trial Numbers
            /// <summary>
            /// Used as a bit mask: a sample counts as a spike when its byte shares any set bit with
            /// it, so a mask of 3 counts bytes with bit 0 or bit 1 set; none of the loaders assign
            /// it, so the caller sets it before loading or calling psth.
            /// </summary>
            public int CurrentChannelNumber;//channel numbers
            public int ChannelNumbers;
            /// <summary>
            /// Byte position where the sample data starts; the loaders reject values outside the
            /// file.
            /// </summary>
            public int FileOffset;
            /// <summary>
            /// One byte per trial, read from file position 100.
            /// </summary>
            public byte[] Enable;           //Enable of trial spikes
            /// <summary>
            /// Per-sample spike totals over trials, sized RecoringTime + 1000, which leaves room
            /// for reads such as buf[ii + 1] in SpinalAnalysis at the last sample.
            /// </summary>
            public int[] buf;               //spike buffer
            /// <summary>
            /// Data[trial][sample] holds the raw bytes; each row is sized RecoringTime + 1000 with
            /// the extra entries left zero.
            /// </summary>
            public byte[][] Data;           //raw data
            public int BinSize;
            /// <summary>
            /// psth sizes this RecoringTime + 1 and fills only the first RecoringTime / BinSize
            /// entries with bin sums; the rest stay zero but still count in PSTH.Length, which
            /// DrawPSTH and StandardAnalysis use.
            /// </summary>
            public int[] PSTH;              //bins for PSTH
            /// <summary>
            /// frequencyPower[trial][count] tallies how many 1000-sample windows held that many
            /// spikes; built by FrequencyRefresh.
            /// </summary>
            public int[][] frequencyPower;  //spectogram バッファ
            /// <summary>
            /// SpectoPSTHPower[block][count] tallies, for each block of 60 000 samples, how many
            /// 1000-sample windows held that count; built by SpectrogrammRefresh.
            /// </summary>
            public int[][] SpectoPSTHPower ;//spectogram PSTH用バッファ
            /// <summary>
            /// ISI[d] counts pairs of consecutive spikes d samples apart; filled by ISIRefresh.
            /// </summary>
            public int[] ISI;               //ISI バッファ
            /// <summary>
            /// Vertical pixels per spike in DrawPSTH; its y-axis labels divide pixel heights by
            /// this value.
            /// </summary>
            public double Scale;            //scale of spikes
            /// <summary>
            /// Bin window used by psth for the mode 0 total, by StandardAnalysis and by DrawPSTH;
            /// the loaders set BinTo to RecoringTime / BinSize, the number of whole bins.
            /// </summary>
            public int BinFrom;             //bin window start
            public int BinTo;               //bin window end
            /// <summary>
            /// Number of leading bins StandardAnalysis treats as background; it clamps this to
            /// between 1 and the number of whole bins and writes the clamped value back.
            /// </summary>
            public int SpanActivity;        //span of background activity
            public double SD;               //standard deviation
            public double SpikeBin;         //spikes/bin
            /// <summary>
            /// Number of bins from the end of the background span to just past the first bin that
            /// crosses Threshold; DrawPSTH later divides it by BinScale.
            /// </summary>
            public double Latency;          //latency
            /// <summary>
            /// Background mean plus or minus twice its standard deviation, rounded to two decimals,
            /// the sign chosen by Dirction.
            /// </summary>
            public double Threshold;        //threshold
            /// <summary>
            /// Height in pixels of DrawPSTH's vertical scale bar; DrawPSTH also divides Latency by
            /// it.
            /// </summary>
            public double BinScale;         //spikes full scale
            /// <summary>
            /// 0 draws on grey with grid lines; any other value draws the white print style, but
            /// FrequencyRefresh and ISIRefresh switch to black lines only for exactly 1.
            /// </summary>
            public int SimplePSTH;          //print or display simple PSTH
            /// <summary>
            /// Smallest and largest bin counts within BinFrom..BinTo-1, set by StandardAnalysis.
            /// </summary>
            public int Minimum;            //max and min value in spike window
            public int Maximum;            //max and min value in spike window
            /// <summary>
            /// Reset to 0 at the start of every load.
            /// </summary>
            public int EventNumbers;       //event nubmers
            /// <summary>
            /// Resized to a single entry on every load.
            /// </summary>
            public string[] EventStr;      //event labels

            /// <summary>
            /// Sized TrialNumbers + 1; psth fills it only in PSTHMode 2, and SpinalAnalysis reads
            /// it.
            /// </summary>
            public int[] SpikeCount;       //for each trial spike count
            /// <summary>
            /// psth fills this from samples in mode 2 and from bins in mode 0; in any other mode it
            /// stays 0.
            /// </summary>
            public int TotalSpikeCount;    //total spike count
            //Spinal PSTH
            public int WindUp;
            /// <summary>
            /// Spike count of trial TrialFrom in the C-fiber window; WindUp subtracts it once per
            /// selected trial from TotalCFiberSpikeCount.
            /// </summary>
            public int InputSpikeCount;
            /// <summary>
            /// SpinalAnalysis sums buf over T0..T0+19, +20..+89, +90..+299 and +300..+799 into the
            /// A-beta, A-delta, C-fiber and post-discharge counts.
            /// </summary>
            public int ABetaSpikeCount;
            public int ADeltaSpikeCount;
            public int CFiberSpikeCount;
            public int PostDischargeSpikeCount;
            public int TotalCFiberSpikeCount;
            /// <summary>
            /// Samples from T0 to just past the first two consecutive samples at or above the
            /// background threshold, or 0 if there are none.
            /// </summary>
            public int ElecStimLatency;

            //Multiple event
            public int[] SingleTrialSpikeCounts;
            /// <summary>
            /// Inclusive trial range used by psth and the refresh methods; TrialTo must stay below
            /// TrialNumbers, because Data and SpikeCount are indexed with it.
            /// </summary>
            public int TrialFrom;
            public int TrialTo;
            /// <summary>
            /// StandardAnalysis looks for a rise above the upper threshold when this is 0 and for a
            /// drop below the lower threshold otherwise.
            /// </summary>
            public int Dirction;            //upside(0) or downside(1)
        }

        /// <summary>
        /// Default buffer instance; every method takes the buffer by ref, so a caller may pass this
        /// one or another.
        /// </summary>
        public SpikeFileBuffer FileBuffer = new SpikeFileBuffer();      //spikeデータ読込用バッファ構造体

        //
        //**************************関数定義****************************
        //

        public int OpenPSTHfile(string FileName, ref SpikeFileBuffer FileBuffer)
        {
            // -1 means failure; when a loader runs, its own result is returned unchanged.
            int rtnCode = -1;

            UInt32 VersionMajor = 0;
            UInt32 VersionMinate = 0;
            int fileSize = 0;
            string BalticId="";

            FileBuffer.EventNumbers = 0;
            FileStream psthFile = null;
            try
            {
                // The header is read through a separate stream, closed before dispatch, so the
                // chosen loader can reopen the file, for writing in the V1 case.
                psthFile = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(psthFile);

                //check identifier
                BalticId  = "";
                // Four single characters form the identifier; BinaryReader decodes UTF-8 by
                // default, so these are the first four bytes when those are ASCII.
                BalticId += br.ReadChar();
                BalticId += br.ReadChar();
                BalticId += br.ReadChar();
                BalticId += br.ReadChar();
                // Two little-endian 32-bit values follow the identifier as the major and minor
                // version.
                VersionMajor = br.ReadUInt32();
                VersionMinate = br.ReadUInt32();
                int VersionCheck = 0;
                PSTHFileVersion = -1;
                psthFile.Close();

                //version check
                if ( BalticId == "SBC " ) //<SBC> file
                {
                    // Version pair 1.1 sets version 1 and pair 2.2 sets version 2; both are read
                    // by OpenPSTHfileV1.
                    if ( VersionMajor == 0x01 && VersionMinate == 0x01){
                       PSTHFileVersion = 1;
                       rtnCode = OpenPSTHfileV1(FileName, ref FileBuffer);
                    }
                    if ( VersionMajor == 0x02 && VersionMinate == 0x02){
                        PSTHFileVersion = 2;
                        rtnCode = OpenPSTHfileV1(FileName, ref FileBuffer);
                    }

                    // Any other version pair under the identifier fails with -1.
                    if ( PSTHFileVersion == -1)rtnCode = -1;
                }
                else
                {
                    // A file without the identifier is accepted only when its name ends in
                    // -Spike.bin and is read as a headerless byte stream; a name shorter than ten
                    // characters makes Right throw, which the catch turns into -1.
                    if (Right(FileName, 10) == "-Spike.bin")
                    {
                        rtnCode = OpenSpikeFile(FileName, ref FileBuffer);
                    }
                }
            }
            catch
            {
                // Any read error, such as a file shorter than twelve bytes, ends here with -1; the
                // stream may already be closed, and closing a FileStream twice does nothing.
                if (psthFile != null) psthFile.Close();
            }

            return rtnCode;
        }

        /// <summary>
        /// Returns the last length characters of value; Substring throws
        /// ArgumentOutOfRangeException when value is shorter than length.
        /// </summary>
        public string Right(string value, int length)
        {
            return value.Substring(value.Length - length);
        }

        /// <summary>
        /// Reads a headerless file as a single trial whose length is the file size in bytes, with
        /// BinSize 1000; each byte is kept in Data[0] and its mask test added to buf.
        /// </summary>
        public int OpenSpikeFile(string FileName, ref SpikeFileBuffer FileBuffer)
        {
            int rtnCode = -1;

            FileBuffer.EventNumbers = 0;
            try
            {
                FileStream psthFile = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(psthFile);

                // Casting the length to int limits this path to files shorter than 2^31 bytes.
                FileBuffer.RecoringTime = (int)psthFile.Length;
                FileBuffer.TrialNumbers = 1;
                FileBuffer.BinSize = 1000;

                // buf and the Data row get 1000 zeroed entries beyond the samples.
                Array.Resize(ref FileBuffer.buf, FileBuffer.RecoringTime + 1000);
                Array.Resize(ref FileBuffer.EventStr, 1);
                Array.Resize(ref FileBuffer.SpikeCount, FileBuffer.TrialNumbers + 1);
                Array.Resize(ref FileBuffer.Data, FileBuffer.TrialNumbers);
                for (int i = 0; i < FileBuffer.TrialNumbers; i++)
                {
                    Array.Resize(ref FileBuffer.Data[i], FileBuffer.RecoringTime + 1000);
                }

                // buf is cleared across its whole length because Array.Resize keeps the old
                // contents when a reused buffer already has that size.
                for (int i = 0; i < FileBuffer.RecoringTime + 1000; i++)
                {
                    FileBuffer.buf[i] = 0;
                }
                FileBuffer.TotalSpikeCount = 0;
                for (int i = 0; i < FileBuffer.RecoringTime; i++)
                {
                    FileBuffer.buf[i] = 0;
                }

                //fileから配列にデータを読み込み
                FileBuffer.ChannelNumbers = 1;
                FileBuffer.SpikeCount[0] = 0;
                for (int j = 0; j < FileBuffer.RecoringTime; j++)
                {
                    int spike = 0;
                    // Reads sequentially from byte 0; a short read throws EndOfStreamException and
                    // the method returns -1.
                    byte d = br.ReadByte();
                    FileBuffer.Data[0][j] = d;
                    if ((FileBuffer.CurrentChannelNumber & d) > 0) spike = 1;
                    FileBuffer.buf[j] = FileBuffer.buf[j] + spike;
                }
                psthFile.Close();
                rtnCode = 0;
            }
            catch
            {
                return rtnCode;
            }

            return rtnCode;
        }

        /// <summary>
        /// Reads the older layout, one identifier byte followed by signed 32-bit fields, and
        /// accumulates only buf; Data and SpikeCount are left as they were.
        /// </summary>
        public int OpenPSTHfileV0(string FileName, ref SpikeFileBuffer FileBuffer)
        {
            int rtnCode = -1;

            FileBuffer.EventNumbers = 0;
            try
            {
                // Opened for writing because the trial count may be corrected in place.
                FileStream psthFile = new FileStream(FileName, FileMode.Open, FileAccess.ReadWrite);
                BinaryReader br = new BinaryReader(psthFile);
                BinaryWriter bw = new BinaryWriter(psthFile);

                //header
                int identifier = br.ReadByte();
                int versionMajor = br.ReadInt32();
                int versionMinor = br.ReadInt32();
                int fileSize = 0;
                FileBuffer.FileOffset = br.ReadInt32();
                FileBuffer.TrialNumbers = br.ReadInt32();
                FileBuffer.TrialPeriod = br.ReadInt32();
                FileBuffer.RecoringTime = br.ReadInt32();
                FileBuffer.ChannelNumbers = br.ReadInt32();
                fileSize = (int)psthFile.Length;

                // Rejects negative offsets, trial counts and lengths, and offsets past the end of
                // the file.
                if (FileBuffer.FileOffset < 0 || FileBuffer.FileOffset > fileSize || FileBuffer.TrialNumbers < 0 || FileBuffer.RecoringTime < 0)
                {
                    psthFile.Close();
                    return rtnCode;
                }

                //correct trial numbers of an incomplete file
                if (fileSize < (long)FileBuffer.FileOffset + (long)FileBuffer.TrialNumbers * FileBuffer.RecoringTime)
                {
                    FileBuffer.TrialNumbers = fileSize / FileBuffer.RecoringTime;
                    psthFile.Position = 16;
                    bw.Write((UInt32)FileBuffer.TrialNumbers);
                }

                //enable flags of trials
                psthFile.Position = 100;
                Array.Resize(ref FileBuffer.Enable, FileBuffer.TrialNumbers);
                for (int i = 0; i < FileBuffer.TrialNumbers; i++)
                {
                    FileBuffer.Enable[i] = br.ReadByte();
                }

                FileBuffer.TimeFrom = 0;
                FileBuffer.TimeTo = FileBuffer.RecoringTime;
                // This layout uses one sample per bin, so BinTo equals RecoringTime.
                FileBuffer.BinSize = 1;
                FileBuffer.BinTo = FileBuffer.RecoringTime / FileBuffer.BinSize;

                psthFile.Position = FileBuffer.FileOffset;
                Array.Resize(ref FileBuffer.buf, FileBuffer.RecoringTime + 1000);
                Array.Resize(ref FileBuffer.EventStr, 1);
                // Only the first RecoringTime entries are cleared; the 1000 spare entries keep
                // what Array.Resize left.
                for (int i = 0; i < FileBuffer.RecoringTime; i++)
                {
                    FileBuffer.buf[i] = 0;
                }

                //fileから配列にデータを読み込み
                for (int j = 0; j < FileBuffer.TrialNumbers; j++)
                {
                    for (int i = 0; i < FileBuffer.RecoringTime; i++)
                    {
                        int spike = 0;
                        if ((FileBuffer.CurrentChannelNumber & br.ReadByte()) > 0) spike = 1;
                        FileBuffer.buf[i] = FileBuffer.buf[i] + spike;
                    }
                }
                psthFile.Close();
                rtnCode = 0;
            }
            catch
            {
            }

            // 0 on success; every failure, including an exception, returns -1.
            return rtnCode;
        }

        /// <summary>
        /// Reads the SBC layout: unsigned 32-bit header fields at byte offsets 0 to 31 (identifier,
        /// two versions, data offset, trial count at 16, period, length, channels), trial enable
        /// bytes from 100, then TrialNumbers blocks of RecoringTime sample bytes from FileOffset.
        /// </summary>
        public int OpenPSTHfileV1(string FileName, ref SpikeFileBuffer FileBuffer)
        {
            int rtnCode = -1;

            FileBuffer.EventNumbers = 0;
            FileStream psthFile = null;
            try
            {
                psthFile = new FileStream(FileName, FileMode.Open, FileAccess.ReadWrite);
                BinaryReader br = new BinaryReader(psthFile);
                BinaryWriter bw = new BinaryWriter(psthFile);

                //header
                UInt32 identifier = br.ReadUInt32();
                UInt32 versionMajor = br.ReadUInt32();
                UInt32 versionMinor = br.ReadUInt32();
                int fileSize = 0;
                // Unsigned header values above int.MaxValue turn negative in this unchecked cast
                // and are rejected by the checks below.
                FileBuffer.FileOffset = (int)br.ReadUInt32();
                FileBuffer.TrialNumbers = (int)br.ReadUInt32();
                FileBuffer.TrialPeriod = (int)br.ReadUInt32();
                FileBuffer.RecoringTime = (int)br.ReadUInt32();
                FileBuffer.ChannelNumbers = (int)br.ReadUInt32();
                fileSize = (int)psthFile.Length;

                // The data offset must point inside the file, and a negative trial count fails.
                if (FileBuffer.FileOffset < 0 || FileBuffer.FileOffset >= fileSize || FileBuffer.TrialNumbers < 0)
                {
                    psthFile.Close();
                    return rtnCode;
                }

                // A single-trial file ignores the header length and uses every byte after
                // FileOffset, e.g. a 61 000-byte file with offset 1000 gives 60 000 samples.
                if (FileBuffer.TrialNumbers == 1)
                {
                    FileBuffer.BinSize = 10;
                    FileBuffer.RecoringTime = fileSize - FileBuffer.FileOffset;
                }
                else
                {
                    // Both branches fix BinSize at 10 samples per bin.
                    FileBuffer.BinSize = 10;
                    if (FileBuffer.RecoringTime < 0)
                    {
                        psthFile.Close();
                        return rtnCode;
                    }
                    //correct trial numbers of an incomplete file
                    if (fileSize < (long)FileBuffer.FileOffset + (long)FileBuffer.TrialNumbers * FileBuffer.RecoringTime)
                    {
                        FileBuffer.TrialNumbers = (fileSize - FileBuffer.FileOffset) / FileBuffer.RecoringTime;
                        psthFile.Position = 16;
                        bw.Write((UInt32)FileBuffer.TrialNumbers);
                    }
                    // If not even one whole trial fits, the file is read as one trial made of
                    // whatever bytes follow FileOffset, and TrialPeriod is set to that length too.
                    if ((FileBuffer.TrialNumbers == 0) && (fileSize < (long)FileBuffer.FileOffset + FileBuffer.RecoringTime))
                    {
                        FileBuffer.TrialNumbers = 1;
                        psthFile.Position = 16;
                        FileBuffer.RecoringTime = fileSize - FileBuffer.FileOffset;
                        FileBuffer.TrialPeriod = FileBuffer.RecoringTime;
                        bw.Write((UInt32)FileBuffer.TrialNumbers);
                    }
                }

                //enable flags of trials
                psthFile.Position = 100;
                Array.Resize(ref FileBuffer.Enable, FileBuffer.TrialNumbers);
                for (int i = 0; i < FileBuffer.TrialNumbers; i++)
                {
                    FileBuffer.Enable[i] = br.ReadByte();
                }

                FileBuffer.TimeFrom = 0;
                FileBuffer.TimeTo = FileBuffer.RecoringTime;
                // BinTo is the count of whole bins, e.g. 2000 samples / 10 gives 200.
                FileBuffer.BinTo = FileBuffer.RecoringTime / FileBuffer.BinSize;

                psthFile.Position = FileBuffer.FileOffset;
                Array.Resize(ref FileBuffer.buf, FileBuffer.RecoringTime + 1000);
                Array.Resize(ref FileBuffer.EventStr, 1);
                // SpikeCount gets one slot more than there are trials.
                Array.Resize(ref FileBuffer.SpikeCount, FileBuffer.TrialNumbers + 1);
                Array.Resize(ref FileBuffer.Data, FileBuffer.TrialNumbers);
                for (int j = 0; j < FileBuffer.TrialNumbers; j++)
                {
                    Array.Resize(ref FileBuffer.Data[j], FileBuffer.RecoringTime + 1000);
                }

                // buf is cleared across its whole length because a reused buffer keeps its old
                // contents through Array.Resize.
                for (int i = 0; i < FileBuffer.RecoringTime + 1000; i++)
                {
                    FileBuffer.buf[i] = 0;
                }
                FileBuffer.TotalSpikeCount = 0;

                //fileから配列にデータを読み込み
                for (int j = 0; j < FileBuffer.TrialNumbers; j++)
                {
                    // SpikeCount is only reset here; psth fills it later.
                    FileBuffer.SpikeCount[j] = 0;
                    for (int i = 0; i < FileBuffer.RecoringTime; i++)
                    {
                        int spike = 0;
                        // Reads are sequential, so sample i of trial j comes from byte FileOffset
                        // + j * RecoringTime + i.
                        byte d = br.ReadByte();
                        FileBuffer.Data[j][i] = d;
                        if ((FileBuffer.CurrentChannelNumber & d) > 0) spike = 1;
                        FileBuffer.buf[i] = FileBuffer.buf[i] + spike;
                    }
                }
                psthFile.Close();
                rtnCode = 0;
            }
            catch
            {
                // Any read error, e.g. a file shorter than its trial blocks, closes the stream and
                // returns -1.
                if (psthFile != null) psthFile.Close();
                return rtnCode;
            }

            // 0 on success.
            return rtnCode;
        }

        //7桁の出力を防いでいる
        public string ConverToString(double n, int digit)
        {
            // Truncates toward zero to digit decimals by scaling, casting to int and scaling back,
            // e.g. n 3.14159 with digit 2 gives 314 and then 3.14, and -1.239 gives -1.23; values
            // whose scaled form exceeds the int range do not come back intact.
            double k = Math.Pow(10, digit);
            double n2 = n * k;
            int n3 = (int)n2;
            n2 = n3 / k;
            return n2.ToString();
        }

        //PSTH Analysiy
        public void psth(ref SpikeFileBuffer FileBuffer)
        {
            // Rebuilds buf from Data for trials TrialFrom..TrialTo, then sums consecutive groups
            // of BinSize samples into PSTH, e.g. BinSize 10 puts samples 0-9 into PSTH[0] and
            // 10-19 into PSTH[1]; a trailing partial bin is dropped.
            int j;
            int i;

            int n = FileBuffer.RecoringTime;
            int binSize = FileBuffer.BinSize;
            int tN = FileBuffer.RecoringTime;

            // PSTH is sized by the sample count, not the bin count, and cleared across its length.
            Array.Resize(ref FileBuffer.PSTH, tN + 1);
            for (i = 0; i < (tN + 1); i++)
            {
                FileBuffer.PSTH[i] = 0;
            }
            // Only the first n entries of buf are cleared; the 1000 spare entries keep what the
            // loader left there.
            for (i = 0; i < n; i++)
            {
                FileBuffer.buf[i] = 0;
            }

            int spike;
            FileBuffer.TotalSpikeCount = 0;
            FileBuffer.TotalCFiberSpikeCount = 0;
            // Trial indexes must lie within Data and SpikeCount.
            for (j = FileBuffer.TrialFrom; j <= FileBuffer.TrialTo; j++)
            {
                FileBuffer.SpikeCount[j] = 0;
                for (i = 0; i < n; i++)
                {
                    spike = 0;
                    if ((FileBuffer.CurrentChannelNumber & FileBuffer.Data[j][i]) > 0) spike = 1;
                    FileBuffer.buf[i] = FileBuffer.buf[i] + spike;

                    //spinal PSTH counting
                    //C fiber  response latency:90mS-
                    if ((PSTHMode == 2) && (i > (SpinalSpontanuse + 90)) && (i < (SpinalSpontanuse + 800)))
                    {
                        FileBuffer.SpikeCount[j] += spike;
                        FileBuffer.TotalCFiberSpikeCount += spike;
                    }
                    //  0 ms -
                    if ((PSTHMode == 2) && (i > (SpinalSpontanuse + 0)) && (i < (SpinalSpontanuse + 800)))
                    {
                        FileBuffer.TotalSpikeCount += spike;
                    }
                }
            }

            // Bin j takes samples j * binSize through j * binSize + binSize - 1.
            for (j = 0; j < n / binSize; j++)
            {
                for (i = 0; i < binSize; i++)
                {
                    FileBuffer.PSTH[j] = FileBuffer.PSTH[j] + FileBuffer.buf[j * binSize + i];
                }
            }

            //normal PSTH counting
            if (PSTHMode == 0)
            {
                // In standard mode the total is recomputed from bins BinFrom..BinTo-1, replacing
                // the per-sample count.
                FileBuffer.TotalSpikeCount = 0;
                for (i = FileBuffer.BinFrom; i < FileBuffer.BinTo; i++)
                {
                    FileBuffer.TotalSpikeCount += FileBuffer.PSTH[i];
                }
            }
        }

        /// <summary>
        /// Draws PSTH bins from BinFrom onward as one-pixel-wide vertical lines starting at x 50,
        /// each PSTH value times Scale high, above a baseline 25 pixels from the bottom, then the
        /// axes and labels.
        /// </summary>
        public void DrawPSTH(ref Bitmap b, ref SpikeFileBuffer FileBuffer)
        {
            Graphics g;

            g = Graphics.FromImage(b);
            // tN is the array length, which psth made RecoringTime + 1, so positions past the last
            // whole bin draw as zero-height bars.
            int tN = FileBuffer.PSTH.Length;//bin size
            int x0 = 40 + 10;
            int w = b.Width;
            int h = b.Height - 5;

            //Draw spike
            if (FileBuffer.SimplePSTH == 0)
            {
                g.Clear(Color.FromArgb(128, 128, 128));
                // Stops at the bitmap width or at the end of the array, whichever comes first.
                for (int i = 0; ((i < b.Width) && (i < (tN - FileBuffer.BinFrom))); i++) //tNはbinSIzeの配列分
                {
                    g.DrawLine(new Pen(Color.Red), i + 50, h - 20, i + 50, h - 20 - FileBuffer.PSTH[i + FileBuffer.BinFrom] * (float)FileBuffer.Scale);
                }

                //Draw sub score bar
                for (int i = 0; i < 10 * h; i += h)
                {
                    g.DrawLine(new Pen(Color.Black), x0 - 1, h - i / 10 + 1 - 20, 1000, h - i / 10 + 1 - 20);

                    double value = i * 0.1 / FileBuffer.Scale;
                    g.DrawString(ConverToString(value, 2), new System.Drawing.Font("Microsoft Sans Serif", 10), new SolidBrush(System.Drawing.Color.FromArgb(0, 0, 0)), 5, h - i / 10 - 30);
                }
                //Draw y axile bar
                g.DrawLine(new Pen(Color.Black), x0 - 1, 0, x0 - 1, h - 20);

                // Ticks every 100 pixels; each label is the seconds value (BinFrom + 100 i) *
                // BinSize / 1000, e.g. BinSize 10, BinFrom 0 and i 3 give 3.
                for (int i = 0; i < 10; i++)
                {
                    g.DrawLine(new Pen(Color.Yellow), x0 + 100 * i, h - 18, x0 + 100 * i, h - 15);
                    g.DrawString(ConverToString((double)FileBuffer.BinSize * (FileBuffer.BinFrom + 100 * i) / 1000, 3), new System.Drawing.Font("Microsoft Sans Serif", 10), new SolidBrush(System.Drawing.Color.FromArgb(0, 0, 0)), (float)(i * 100 + 50), (float)(h - 14));
                }
                g.DrawString("(S)", new System.Drawing.Font("Microsoft Sans Serif", 10), new SolidBrush(System.Drawing.Color.Red), (float)30, (float)(h - 14));
            }
            else
            {   //simple print
                // Print style: the same bars in black on white.
                g.Clear(Color.FromArgb(255, 255, 255));
                for (int i = 0; ((i < b.Width) && (i < (tN - FileBuffer.BinFrom))); i++) //tNはbinSIzeの配列分
                {
                    g.DrawLine(new Pen(Color.Black), i + 50, h - 20, i + 50, h - 20 - FileBuffer.PSTH[i + FileBuffer.BinFrom] * (float)FileBuffer.Scale);
                }

                //Draw sub score bar
                for (int i = 0; i < 10 * h; i += h + 5 - 20)
                {
                    if (i == 0) g.DrawLine(new Pen(Color.Black), x0 - 1, h - i / 10 + 1 - 20, 1000, h - i / 10 + 1 - 20);

                    double value = i * 0.1 / FileBuffer.Scale;
                    g.DrawString(ConverToString(value, 2), new System.Drawing.Font("Microsoft Sans Serif", 10), new SolidBrush(System.Drawing.Color.FromArgb(0, 0, 0)), 5, h - i / 10 - 30);
                }
                //Draw y axile bar
                g.DrawLine(new Pen(Color.Black), x0 - 1, 0, x0 - 1, h - 20);

                for (int i = 0; i < 10; i++)
                {
                    g.DrawLine(new Pen(Color.Yellow), x0 + 100 * i, h - 18, x0 + 100 * i, h - 15);
                    g.DrawString(ConverToString((double)FileBuffer.BinSize * (FileBuffer.BinFrom + 100 * i) / 1000, 3), new System.Drawing.Font("Microsoft Sans Serif", 10), new SolidBrush(System.Drawing.Color.FromArgb(0, 0, 0)), (float)(i * 100 + 50), (float)(h - 14));
                }
                g.DrawString("(S)", new System.Drawing.Font("Microsoft Sans Serif", 10), new SolidBrush(System.Drawing.Color.Red), (float)30, (float)(h - 14));

                string str = "";
                string str1 = "";
                int yy;
                int xx;
                int Y = 10;
                int X = b.Width - 120;
                // bx is the width in bins of one tenth of TrialPeriod, e.g. TrialPeriod 1000 with
                // BinSize 10 gives 10 pixels.
                int bx = FileBuffer.TrialPeriod / 10 / FileBuffer.BinSize;
                
                //bin and time scale
                g.DrawLine(new Pen(Color.FromArgb(60, 60, 60)), X, Y, X, (int)FileBuffer.BinScale + Y);
                g.DrawLine(new Pen(Color.FromArgb(60, 60, 60)), X, (int)FileBuffer.BinScale + Y, X + bx, (int)FileBuffer.BinScale + Y);
            }

          // Runs after either style and changes the stored Latency, so each call divides it by
          // BinScale again.
          FileBuffer.Latency = FileBuffer.Latency / FileBuffer.BinScale;
        }

        /// <summary>
        /// Counts spikes in the first trial only, in 1000-sample windows, tallies each block of 60
        /// windows as a histogram of counts, and paints each block as a 5-pixel-wide column of
        /// coloured 10-pixel cells, one cell per count from FreqFrom to FreqTo.
        /// </summary>
        public void SpectrogrammRefresh(ref Bitmap b, ref SpikeFileBuffer FileBuffer)
        {
            int i;
            Color[] FColor = new Color[11];
           
            // Eleven colours run from dark blue through green and yellow to dark red, with black
            // last; a cell's colour index is its scaled tally divided by 40, capped at 10.
            FColor[0] = Color.FromArgb(0, 0, 155);
            FColor[1] = Color.FromArgb(0, 0, 239);
            FColor[2] = Color.FromArgb(0, 80, 255);
            FColor[3] = Color.FromArgb(30, 255, 224);
            FColor[4] = Color.FromArgb(127, 255, 127);
            FColor[5] = Color.FromArgb(255, 255, 30);
            FColor[6] = Color.FromArgb(255, 175, 170);
            FColor[7] = Color.FromArgb(255, 70, 0);
            FColor[8] = Color.FromArgb(226, 0, 0);
            FColor[9] = Color.FromArgb(128, 0, 0);
            FColor[10] = Color.FromArgb(0, 0, 0);
            Color barColor = FColor[0];

            int b_h = b.Height;
            int b_w = b.Width;
            int n = FileBuffer.RecoringTime;
            int binSz = FileBuffer.BinSize;
            int tN = FileBuffer.RecoringTime;
            // The start comes from Timefrom; the end is always RecoringTime, so TimeTo only
            // appears in the title.
            int from = Timefrom * 1000;
            int to = TimeTo * 1000;
            //BinWindow
            to = FileBuffer.RecoringTime;

            int bkundo = (to - from);
            // A block is 60 000 samples and arN counts whole blocks after the start, e.g. start 0
            // and RecoringTime 150 000 give 2 blocks, with the last 30 000 samples left out.
            int SpecBinSz = 1 * 60 * 1000;

            int arN = bkundo / SpecBinSz;
            int specbinSz= 1000;
            int nn = bkundo / 1000;

            if (nn == 0)
            {
                nn = 1;
                specbinSz = bkundo;
            }

            n = FileBuffer.RecoringTime;
            // One spare row beyond arN; each row has 401 slots indexed by a window's spike count.
            Array.Resize(ref FileBuffer.SpectoPSTHPower, arN + 1);
            int j;
            for (i = 0; i < arN+1; i++)
            {
                Array.Resize(ref FileBuffer.SpectoPSTHPower[i], 401);
                for (j = 0; j < 401; j++)
                {
                    FileBuffer.SpectoPSTHPower[i][j] = 0;
                }
            }

            int trialFrom = 0, trialTo = 0, upper = 0;
            // For block j, window i covers the 1000 samples from from + 60 000 j + 1000 i, e.g.
            // Timefrom 1, j 1 and i 2 cover 63 000 to 63 999.
            for(j = 0; j < arN; j++)
            {
                for (i = 0; i < 60; i++)
                {
                    upper = 0;
                    trialFrom = from + 1000 * i + 1000 * 60 * j;
                    trialTo = trialFrom + 1000;

                    for (int ii = trialFrom; ii < trialTo; ii++)
                    {
                        if ((FileBuffer.CurrentChannelNumber & FileBuffer.Data[0][ii]) > 0) upper++;
                     }
                    // The window's spike count selects which tally rises.
                    FileBuffer.SpectoPSTHPower[j][upper]++;
                }
            }

            Graphics g;
            g = Graphics.FromImage(b);

            g.Clear(Color.FromArgb(128, 128, 128));

            //横軸
            g.DrawString("(HZ)", new System.Drawing.Font("Microsoft Sans Serif", (float)7), new SolidBrush(System.Drawing.Color.White), (float)(b_w - 30), (float)(b_h - 20));
            //縦軸
            g.DrawString("Power", new System.Drawing.Font("Microsoft Sans Serif", (float)7), new SolidBrush(System.Drawing.Color.White), (float)30, (float)(3));

            g.DrawString("Time:" + System.Convert.ToString(Timefrom) + " - " + System.Convert.ToString(TimeTo) + " (ms)", new System.Drawing.Font("Microsoft Sans Serif", (float)7), new SolidBrush(System.Drawing.Color.White), (float)(b_w / 2), (float)(5));

            int Y = 10;
            int X = b.Width - 120;

            //y軸の指示線
            g.DrawLine(new Pen(Color.Black), 30 - 1, b_h - 20, b_w - 20, b_h - 20);
            //x軸の指示線
            g.DrawLine(new Pen(Color.Black), 30 - 1, 5, 30 - 1, b_h - 20);

             // tmp ends as the largest tally within FreqFrom..FreqTo over all blocks.
             int k = 0;
             int tmp = 0;
             k = 0;
            for (j = 0; j < arN; j++)
            {
             for(i=0;i<(FreqTo-FreqFrom+1) ;i++){
                 if (tmp < FileBuffer.SpectoPSTHPower[j][i + FreqFrom]) tmp = FileBuffer.SpectoPSTHPower[j][i + FreqFrom];
              }
            }

          double islope = 1;
          // Tallies per pixel, so the largest tally fills the plot height less 30 pixels; a zero
          // maximum would give a zero divisor, so 1 is used instead.
          islope = (double)tmp / (b_h - 30);
          if (islope == 0) islope = 1;

          int sY = b_h - 20;
          int arraySize = arN * (FreqTo - FreqFrom + 1);
          int[] arrayKa = new int[arraySize];

          int countarray = 0;

          for (j = 0; j < arN; j++)
          {
              sY = b_h - 20;

              for (i = 0; i < (FreqTo - FreqFrom + 1); i++)
              {

                  // e.g. tmp 60 and b_h 230 give islope 0.3, so a tally of 30 scales to 100, 100 /
                  // 40 = 2, and the cell takes FColor[2].
                  int dt = (int)Math.Abs(FileBuffer.SpectoPSTHPower[j][i + FreqFrom] / islope);

                  int NPcount;
                  NPcount = dt / 40;
                  barColor = FColor[Math.Min(NPcount, 10)];
                  arrayKa[i * j] = NPcount;
                  if (NPcount > 10)
                  {
                      countarray++;
                  }

                  // Each count stacks one 10-pixel cell upward from the baseline at b_h - 20.
                  int tmpsY = sY - 10; ;

                  // The loop body is only the following DrawLine: five one-pixel lines make a
                  // 5-pixel-wide cell at x 30 + 5 j.
                  for (k = 0; k < 5; k++)

                      g.DrawLine(new Pen(barColor), j * 5 + k + 30, sY, j * 5 + k + 30, tmpsY);

                  sY = tmpsY;
              }
          }
        }


        //Frequency Analysis

        public void FrequencyRefresh(ref Bitmap b, ref SpikeFileBuffer FileBuffer)
        {
            // For each selected trial, cuts the span Timefrom..TimeTo (each times 1000) into
            // 1000-sample windows and tallies how many windows held each spike count, averages the
            // tallies over the selected trials, then draws the mean tally against the count as a
            // line graph over FreqFrom..FreqTo.
            int i;
            int j;

            int b_h = b.Height;
            int b_w = b.Width;
            int n = FileBuffer.RecoringTime;
            int binSz = FileBuffer.BinSize;
            int tN = FileBuffer.RecoringTime;

            // One row of 500 per loaded trial, with entries 0 to 400 cleared, so rows outside the
            // trial range stay zero.
            Array.Resize(ref FileBuffer.frequencyPower, FileBuffer.TrialNumbers);
            for (j = 0; j < FileBuffer.TrialNumbers; j++)
            {
                Array.Resize(ref FileBuffer.frequencyPower[j], 500);
                for (i = 0; i <= 400; i++)
                {
                    FileBuffer.frequencyPower[j][i] = 0;
                }
            }

            int from = Timefrom * 1000;
            int to = TimeTo * 1000;
            int bkundo = to - from;
            // Both ends are multiples of 1000, so nn is 0 only when Timefrom equals TimeTo; then
            // specbinSz becomes 0 and one empty window is tallied at count 0; e.g. Timefrom 0 and
            // TimeTo 3 give three windows of 1000.
            int nn = bkundo / 1000;
            int specbinSz = 1000;
            if (nn == 0)
            {
                nn = 1;
                specbinSz = bkundo;
            }

            int upper = 0;
            for (j = FileBuffer.TrialFrom; j <= FileBuffer.TrialTo; j++)
            {
                for (i = 0; i < nn; i++)
                {
                    upper = 0;        //bar graphのy座標
                    // Window i of trial j covers samples from + i * 1000 through from + i * 1000 +
                    // 999.
                    for (int ii = from; ii < specbinSz + from; ii++)
                    {
                        if ((FileBuffer.CurrentChannelNumber & FileBuffer.Data[j][i * specbinSz + ii]) > 0) upper++;
                    }
                    FileBuffer.frequencyPower[j][upper]++;     
                 }
            }

            int[] meanPower = new int[500];
            for (i = 0; i <= 400; i++)
            {
                meanPower[i] = 0;
            }

            // va is the number of selected trials, e.g. trials 2..5 give 4.
            int va = FileBuffer.TrialTo - FileBuffer.TrialFrom + 1;
            if (va == 0) va = 1;
  
            // The sum runs over every loaded trial, but rows outside the selection were cleared
            // above, so only selected trials add; integer division truncates, e.g. 7 over 4 trials
            // gives 1, and meanPower[0] is never filled and stays 0.
            for (i = 1; i <= 400; i++)
            {
                for (int jj = 0; jj < FileBuffer.TrialNumbers; jj++)
                {
                    meanPower[i] = meanPower[i] + FileBuffer.frequencyPower[jj][i];
                }
                meanPower[i] = meanPower[i] / va;
            }

            int topvalue = 0;
            int topFre = 0;
            int smallvalue = 1000;
            int smallFre = 0;
            int lefttop = 0;
            int righttop = 0;
            int FFlag = 0;
            for (i = FreqFrom; i <= FreqTo; i++)
            {
                if ((meanPower[i] != 0) && (FFlag == 0)) { lefttop = i; FFlag = 1; }
                if (meanPower[i] != 0) righttop = i;
                if (meanPower[i] > topvalue)
                {
                    topvalue = meanPower[i];
                    topFre = i;
                }
                if (meanPower[i] < smallvalue)
                {
                    smallvalue = meanPower[i];
                    smallFre = i;
                }
            }
            // Whatever the scan found, the line always spans the full FreqFrom..FreqTo range.
            lefttop = FreqFrom;
            righttop = FreqTo;

            double islope = 1;
            // Mean tally per pixel, so the peak reaches the plot height less 30 pixels; 0 becomes
            // 1.
            islope = (double)topvalue / (b_h - 30);
            if (islope == 0) islope = 1;

                Graphics g;

                g = Graphics.FromImage(b);

                if (FileBuffer.SimplePSTH == 0)
                {
                    g.Clear(Color.FromArgb(128, 128, 128));
                }
                else
                {
                    g.Clear(Color.White);
                }

                //横軸
                g.DrawLine(new Pen(Color.Black), 30 - 1, b_h - 20 + 3, 1000, b_h - 20 + 3);

                //縦軸
                g.DrawLine(new Pen(Color.Black), 30 - 1, 0 + 20 - 19, 30 - 1, b_h - 20+3);

                // Pixels per count across 850 pixels, e.g. range 0..99 gives 8.5.
                double x_scale = (double)850 / (double)(FreqTo - FreqFrom + 1);
                if (x_scale == 0) x_scale = 1;

            // Labels fall every twentieth and minor ticks every hundredth of the range, each step
            // at least 1, e.g. range 0..399 gives 20 and 4; ranges under 20 or 100 mark every
            // value.
            int j_step = (FreqTo - FreqFrom + 1) / 20;
                int j_step2 = (FreqTo - FreqFrom + 1) / 100;
                if (j_step == 0) j_step = 1;

                if (j_step2 == 0) j_step2 = 1;

                for (j = 0; j <= FreqTo - FreqFrom + 1; j++)
                {

                    if (((j % j_step2) == 0) || ((FreqTo - FreqFrom) < 100))
                    {
                        //横軸の左下に表示される｜

                        g.DrawLine(new Pen(Color.Black), 31 + (int)(j * x_scale), b_h - 20, 31 + (int)(j * x_scale), b_h - 20 + 3);
                    }
                    if (((j % j_step) == 0) || ((FreqTo - FreqFrom) < 20))
                    {
                        //横軸の左下に表示される（０、１０、２０・・・）
                        g.DrawString(WSI.ConverToString(j + FreqFrom, 0), new System.Drawing.Font("Microsoft Sans Serif", (float)8), new SolidBrush(System.Drawing.Color.Black), (float)((int)(j * x_scale) + 29), (float)(b_h - 20 + 7));

                        //横軸の左下に表示される｜
                        g.DrawLine(new Pen(Color.Black), 31 + (int)(j * x_scale), b_h - 20 - 3, 31 + (int)(j * x_scale), b_h - 20 + 3);
                    }
                }

                //横軸の左下「（HZ）」
                g.DrawString("(HZ)", new System.Drawing.Font("Microsoft Sans Serif", (float)7), new SolidBrush(System.Drawing.Color.Black), (float)(27 + (int)((j + 1) * x_scale)), (float)(b_h - 17));
                g.DrawString("Time:" + System.Convert.ToString(Timefrom) + " - " + System.Convert.ToString(TimeTo) + " (ms)", new System.Drawing.Font("Microsoft Sans Serif", (float)7), new SolidBrush(System.Drawing.Color.Black), (float)(b_w / 2), (float)(5));

                // Twenty-six y labels 15 pixels apart, each showing j * 15 * islope, the mean
                // tally at that height.
                int hh = 0;     //動いたｙ座標
                int hhh = 15;
                int ph = 1;
                for (j = 0; j <= 25; j++)
                {
                    hh = b_h - 17 - j * hhh;
                    ph = (int)(j * hhh * islope);
                    //縦軸の文字表示（０、２０、４０）
                    g.DrawString(System.Convert.ToString(ph), new System.Drawing.Font("Microsoft Sans Serif", (float)8), new SolidBrush(System.Drawing.Color.Black), (float)(2), (float)(hh - 3));
                    
                    if (FileBuffer.SimplePSTH == 0)
                    {
                        g.DrawLine(new Pen(Color.Black), 30 - 1, hh, 1000, hh);     //縦軸の目盛り線

                    }
                    else
                    {
                        //縦軸の｜ for simple print
                        g.DrawLine(new Pen(Color.Black), 30 - 1, hh, 28 - 1, hh);
                    }
                }

                hh = b_h - 17 - 26 * hhh;
            //縦軸「Power」
                g.DrawString("Power", new System.Drawing.Font("Microsoft Sans Serif", (float)7), new SolidBrush(System.Drawing.Color.Black), (float)(31), (float)(hh));

                int ofy1 = 0;
                int ofy2 = 0;

                System.Drawing.Color col = System.Drawing.Color.Red;
                if (FileBuffer.SimplePSTH == 1) col = System.Drawing.Color.Black;

                // topYp is the height of the first point; each segment then joins the previous
                // point to the next mean.
                int topYp = (int)(meanPower[lefttop] / islope);
                int moo;

                // Segment i2 runs from x 31 + i2 * x_scale to the next step, with y measured up
                // from b_h - 17 by mean / islope.
                for (int i2 = 0; i2 < (righttop - lefttop); i2++)
                {
                    //グラフ線を赤で表示

                    ofy2 = (int)(meanPower[i2 + 1 + lefttop] / islope);
                    

                    moo = b_h - 20 - ofy2;

                    //縦線表示
                    g.DrawLine(new Pen(col), 31 + (int)(i2 * x_scale), b_h - 20 + 3 - topYp, 31 + (int)(i2 * x_scale), b_h - 20 + 3 - topYp + 1);

                    //斜め線表示
                    g.DrawLine(new Pen(col), 31 + (int)(i2 * x_scale), b_h - 20 + 3 - topYp, 31 + (int)((i2 + 1) * x_scale), b_h - 20 + 3 - ofy2);

                    topYp = ofy2;
                }
        }

        //ISI Graph
        public void ISIRefresh(ref Bitmap b, ref SpikeFileBuffer FileBuffer)
        {
            // Builds a histogram of intervals between consecutive spikes across all samples of the
            // selected trials, then plots the counts for intervals ISIFrom..ISITo as a line graph.
            int i;
            int[,] gugu = new int[9, 1000];

            int b_h = b.Height;
            int b_w = b.Width;
            int n = FileBuffer.RecoringTime;
            int binSz = FileBuffer.BinSize;
            int tN = FileBuffer.RecoringTime;

            // 5000 interval bins, cleared on every call.
            Array.Resize(ref FileBuffer.ISI, 5000);
            for (i = 0; i < 5000; i++)
            {
                FileBuffer.ISI[i] = 0;
            }

            Graphics g;

            g = Graphics.FromImage(b);
            if (FileBuffer.SimplePSTH == 0)
            {
                g.Clear(Color.FromArgb(128, 128, 128));
            }
            else
            {
                g.Clear(Color.FromArgb(255, 255, 255));
            }

            int from = 0;
            int to = FileBuffer.RecoringTime;
            //BinWindow
            to = tN;

            long rtime = to;
            long rwidth = rtime - from;
            long sp = 0;
            long prev_sp = 0;
            long next_sp = 0;
            int binSize = 1000;

            for (int j = FileBuffer.TrialFrom; j <= FileBuffer.TrialTo; j++)
            {
                // Starting prev_sp at -5000 makes the first spike's interval at least 5000, so it
                // is never counted, e.g. spikes at samples 12, 30 and 31 add one to ISI[18] and
                // one to ISI[1]; intervals of 5000 samples or more are dropped.
                prev_sp = -5000;    //each trial's first spike has no interval (sp >= 5000)
                for (next_sp = from; next_sp < rtime; next_sp++)
                {
                    if ((FileBuffer.CurrentChannelNumber & FileBuffer.Data[j][next_sp]) > 0)
                    {
                        sp = next_sp - prev_sp;
                        prev_sp = next_sp;

                        if (sp < 5000)
                            FileBuffer.ISI[(int)(sp/1)]++;
                    }
                }
            }

            // max2 ends as the largest count in ISIFrom..ISITo and max as its interval.
            int max = 0;
            double hh = 1;

            double max2 = 0;
            double min2 = 0;
            for (int j = ISIFrom; j <= ISITo; j++)
            {
                if (max2 < FileBuffer.ISI[j])
                {
                    max2 = FileBuffer.ISI[j];
                    max = j;
                }
                if (FileBuffer.ISI[j] == 0) min2 = j;

            }
            // Counts per pixel, so the largest count reaches the plot height less 30 pixels; 0
            // becomes 1.
            hh = max2 / (b_h - 30);
            if (hh == 0) hh = 1;

            // Pixels per interval across 900 pixels, e.g. 0..99 gives 9.
            double x_scale = (double)900 / (ISITo - ISIFrom + 1);
            if (x_scale == 0) x_scale = 1;

            g.DrawLine(new Pen(Color.Black), 30 - 1, b_h - 20 + 3, 1000, b_h - 20 + 3);
            g.DrawLine(new Pen(Color.Black), 30 - 1, 0 + 20 - 19, 30 - 1, b_h - 20+3);

            // Labels fall every twentieth and minor ticks every hundredth of the range, each step
            // at least 1; ranges under 20 or 100 mark every value.
            int j_step = (ISITo - ISIFrom + 1) / 20;
            int j_step2 = (ISITo - ISIFrom + 1) / 100;
            if (j_step == 0) j_step = 1;

            if (j_step2 == 0) j_step2 = 1;

            for (int j = 0; j <= ISITo - ISIFrom + 1; j++)
            {
                if (((j % j_step2) == 0) || ((ISITo - ISIFrom) < 100))
                {
                    g.DrawLine(new Pen(Color.Black), 30 - 1 + (int)(j * x_scale), b_h - 20+3, 30 - 1 + (int)(j * x_scale), b_h - 20 + 8);
                }
                if (((j % j_step) == 0) || ((ISITo - ISIFrom) < 20))
                {
                    g.DrawString(WSI.ConverToString(j + ISIFrom, 0), new System.Drawing.Font("Microsoft Sans Serif", 8),new SolidBrush(System.Drawing.Color.Black), (float)((int)(j * x_scale) + 28), (float)(b_h - 11));
                }
            }

            int hh2 = 0;
            int hhh = 15;
            int ph = 1;
            // The label at grid line j shows (j + 1) * 15 * hh counts.
            for (int j = 0; j <= 25; j++)
            {
                hh2 = b_h - 34 - j * hhh;
                ph = (int)((j + 1) * hhh * hh);
                g.DrawString(System.Convert.ToString(ph), new System.Drawing.Font("Microsoft Sans Serif", 8), new SolidBrush(System.Drawing.Color.Black), (float)(2), (float)(hh2 - 3));
                if (FileBuffer.SimplePSTH == 0)
                {
                    g.DrawLine(new Pen(Color.Black), 30 - 1, hh2, 1000, hh2);
                }
                else
                {
                    g.DrawLine(new Pen(Color.Black), 30 - 1, hh2, 28 - 1, hh2);
                }
            }

            // An empty range is widened to ten intervals only after the scaling and axes above
            // were computed, and the wider ISITo remains after the call.
            if ((ISITo - ISIFrom) == 0) ISITo = ISIFrom + 10 - 0;


            // ofy1 is the height of the first point; each segment then joins it to the next count.
            int ofy1 = (int)(FileBuffer.ISI[ISIFrom]/hh);
            int ofy2 = 1;

            System.Drawing.Color col = System.Drawing.Color.Red;
            if (FileBuffer.SimplePSTH == 1) col = System.Drawing.Color.Black;
            for (int j = 0; j < ISITo - ISIFrom; j++)
            {
                ofy2 = (int)(FileBuffer.ISI[j + 1 + ISIFrom]/hh);
                int mofy2 = b_h - 20 - ofy2;
                g.DrawLine(new Pen(col), 30 - 1 + (int)(j * x_scale), b_h - 20+3 - ofy1, 30 - 1 + (int)(j * x_scale), b_h - 20+3 - ofy1+1);
                g.DrawLine(new Pen(col), 30 - 1 + (int)(j * x_scale), b_h - 20+3 - ofy1, 30 - 1 + (int)((j + 1) * x_scale), b_h - 20+3 - ofy2);

                ofy1 = ofy2;
            }
        }




        /// <summary>
        /// Draws an L-shaped scale bar: a 50-pixel horizontal line at x 90, 5 pixels above the
        /// bottom, and a vertical line from there up to y 10.
        /// </summary>
        private void DrawScale(ref Bitmap b)
        {
            int x0, y0;
            int xx, yy;
            string Str = "";
            string Str1 = "";
            Graphics g = Graphics.FromImage(b);
            y0 = b.Height - 5;
            x0 = b.Width - 5;

            x0 = 90;

            //draw bar of scale
            g.DrawLine(new Pen(Color.FromArgb(60, 60, 60)), x0, y0, x0 + 50, y0);
            g.DrawLine(new Pen(Color.FromArgb(60, 60, 60)), x0, y0, x0, 10);
        }



        //********標準PSTH解析***************
        public void StandardAnalysis(ref SpikeFileBuffer FileBuffer)
        {
            // Estimates the background from the first SpanActivity bins, sets a threshold 2 SD
            // away from it, measures bins BinFrom..BinTo-1, finds the first bin after the
            // background that crosses the threshold, and writes nine rows into PSTHResult at
            // indexes 5 to 13.
            int tN = FileBuffer.PSTH.Length;//bin size;
            // Starting at 10000 assumes every bin count is smaller.
            int minimum = 10000;
            int maximum = 0;
            double SpikeCountBin = 0.0F;
            double SpikeCountBin_squares = 0.0F;
            double beat = 0.0F;
            double beat_kubetsu = 0.0F;
            double SpikeBin_average = 0.0F;
            double SpikeBin_sum = 0.0F;

            double standardDeviation = 0;

            double span = 0;
            span = FileBuffer.SpanActivity;

            // Clamps the background span to the whole bins, e.g. SpanActivity 500 with 200 bins
            // becomes 200.
            if (span > FileBuffer.RecoringTime / FileBuffer.BinSize)
            {
                span = FileBuffer.RecoringTime / FileBuffer.BinSize;
                FileBuffer.SpanActivity = (int)span;
            }
            if (span <= 0)
            {
                span = 1;
                FileBuffer.SpanActivity = 1;
            }
            int span_int = (int)span;

            SpikeBin_average = 0;

            //PSTH Base line counting
            SpikeBin_average = 0.0;
            SpikeBin_sum = 0.0;
            double spikeValueX;

            // Background mean over bins 0..span-1.
            for (int i = 0; i < span; i++)
            {
                beat = FileBuffer.PSTH[i];
                SpikeBin_sum += beat;
                SpikeCountBin_squares += (beat * beat);
            }
            SpikeBin_average = SpikeBin_sum / span;

            // Population variance about that mean, e.g. bins 2, 4 and 6 give mean 4, variance 8/3
            // and SD about 1.63.
            for (int i = 0; i < span; i++)
            {
                spikeValueX = FileBuffer.PSTH[i];
                beat_kubetsu += Math.Pow(spikeValueX - SpikeBin_average, 2);
            }

            beat_kubetsu = beat_kubetsu / span;

            standardDeviation = Math.Pow(beat_kubetsu, 0.5);
            double baseValue = standardDeviation / Math.Pow(span, 0.5);

            //Threshold calucultion
            double Threshold1 = SpikeBin_average + standardDeviation * 2;
            double Threshold2 = SpikeBin_average - standardDeviation * 2;
            if (FileBuffer.Dirction == 0) FileBuffer.Threshold = Math.Round(Threshold1,2);
            else FileBuffer.Threshold = Math.Round(Threshold2, 2);

            //RF-Run( From To ) bin counting
            span = FileBuffer.BinTo - FileBuffer.BinFrom;
            SpikeCountBin = 0;
            SpikeCountBin_squares = 0.0F;
            int j;

            for (j = FileBuffer.BinFrom; j < FileBuffer.BinTo; j++)
            {
                if (FileBuffer.PSTH[j] <= minimum) minimum = FileBuffer.PSTH[j];
                if (FileBuffer.PSTH[j] >= maximum) maximum = FileBuffer.PSTH[j];
                beat = FileBuffer.PSTH[j];
                SpikeCountBin += beat;
                SpikeCountBin_squares += (beat * beat);
            }
            FileBuffer.Maximum = maximum;
            FileBuffer.Minimum = minimum;

            SpikeBin_average = SpikeCountBin;
            SpikeBin_average /= span;
            // Sample variance from the running sums, (sum of squares - sum^2 / n) / (n - 1), e.g.
            // 2, 4 and 6 give (56 - 48) / 2 = 4 and SD 2; a one-bin window gives 0 / 0, so SD is
            // NaN.
            beat_kubetsu = (SpikeCountBin_squares - SpikeCountBin * SpikeCountBin / span) / (span - 1);
            standardDeviation = Math.Pow(beat_kubetsu, 0.5);
            baseValue = standardDeviation / Math.Pow(span, 0.5);

            FileBuffer.SD = standardDeviation;
            // Mean bin count per selected trial, e.g. 12 over 4 trials gives 3.
            FileBuffer.SpikeBin = SpikeBin_average / (FileBuffer.TrialTo - FileBuffer.TrialFrom + 1);

            //********** latenc
            int elatency = 0;
            int counting = 0;

            if (FileBuffer.Dirction == 0)
            {
                // j ends one past the crossing bin because the increment runs before the loop test
                // stops it, so a crossing at the first bin after the background gives latency 1.
                for (j = span_int; (j <= FileBuffer.BinTo) && (counting == 0); j++)
                {
                    if (FileBuffer.PSTH[j] > FileBuffer.Threshold) counting = 1;
                }
                if (counting == 1)
                {
                    FileBuffer.Latency = j - span_int;
                    elatency = 1;
                }
                counting = 0;
            }
            else
            {
                for (j = span_int; (j < FileBuffer.BinTo) && (counting == 0); j++)
                {
                    if (FileBuffer.PSTH[j] < FileBuffer.Threshold) counting = 1;
                }
                if (counting == 1)
                {
                    FileBuffer.Latency = j - span_int;
                    elatency = 1;
                }
            }

            if (elatency == 1) FileBuffer.Latency=Math.Round(FileBuffer.Latency,2);
            int bind = 5;
            // Row 5 is an unexported header; rows 6 to 13 are exported under their SaveText.
            PSTHResult[bind].Text = "\r\nStandard PSTH Analysis:";
            PSTHResult[bind].Show = 0;
            PSTHResult[bind].Save = 0;
            bind++;
            PSTHResult[bind].Text = "  \r\n   Standard Dev.: ";
            PSTHResult[bind].Data = FileBuffer.SD;
            PSTHResult[bind].SaveText = "Standard Dev.";
            PSTHResult[bind].Save = 1;
            bind++;
            PSTHResult[bind].Text = "  \r\n   Total Spike: ";
            PSTHResult[bind].Data = FileBuffer.TotalSpikeCount;
            PSTHResult[bind].SaveText = "Total Spike";
            PSTHResult[bind].Save = 1;
            bind++;
            PSTHResult[bind].Text = "  \r\n   Avrage Spike/Bin: ";
            PSTHResult[bind].Data = FileBuffer.SpikeBin;
            PSTHResult[bind].SaveText = "Avrage Spike/Bin";
            PSTHResult[bind].Save = 1;
            bind++;
            PSTHResult[bind].Text = "  \r\n   Avrage Spike/Sec: ";
            // e.g. 3 spikes per bin with BinSize 10 gives 300.
            PSTHResult[bind].Data = FileBuffer.SpikeBin * 1000 / FileBuffer.BinSize;
            PSTHResult[bind].SaveText = "Avrage Spike/Sec";
            PSTHResult[bind].Save = 1;
            bind++;
            PSTHResult[bind].Text = "  \r\n   latency (Bin): ";
            // Without a crossing the row is set to Show 2, the NULL display, and Data keeps its
            // previous value.
            if (elatency == 1) PSTHResult[bind].Data = FileBuffer.Latency; else PSTHResult[bind].Show = 2;
            PSTHResult[bind].SaveText = "latency";
            PSTHResult[bind].Save = 1;
            bind++;
            PSTHResult[bind].Text = "  \r\n   Threshold: ";
            PSTHResult[bind].Data = Math.Round(FileBuffer.Threshold,2);
            PSTHResult[bind].SaveText = "Threshold";
            PSTHResult[bind].Save = 1;
            bind++;
            PSTHResult[bind].Text = "  \r\n   Minimum  Spike/Bin: ";
            PSTHResult[bind].Data = FileBuffer.Minimum;
            PSTHResult[bind].SaveText = "Minimum  Spike/Bin";
            PSTHResult[bind].Save = 1;
            bind++;
            PSTHResult[bind].Text = "  \r\n   Maximum  Spike/Bin: ";
            PSTHResult[bind].Data = FileBuffer.Maximum;
            PSTHResult[bind].SaveText = "Maximum  Spike/Bin";
            PSTHResult[bind].Save = 1;
            // Records the last row written, 13.
            PSTHResultNumbers = bind; 
            return;
        }


        //脊髄解析
        public void SpinalAnalysis(ref SpikeFileBuffer FileBuffer, int T0)
        {
            // Measures the response in the summed buf to a stimulus at sample T0: the background
            // from samples 0..T0-1, a latency to the first two consecutive samples at or above the
            // background mean + 2 SD, and spike totals in four windows after T0, then writes the
            // result rows, one row per selected trial and a masked list row.
            int i, j;
            string bufStr;

            int[] eiko = new int[30];
            int[] Spinal = new int[30];
            
            // Index pairs give start and end samples: 0/1 bound the latency search to T0..T0+799,
            // then 2/3, 4/5, 6/7 and 8/9 hold the four count windows, e.g. T0 500 gives A-beta
            // samples 500 to 519.
            Spinal[0] = T0;
            Spinal[1] = T0 + 800;  // 0 mS - 800 mS
            Spinal[2] = T0;
            Spinal[3] = T0 + 20;
            Spinal[4] = T0 + 20;
            Spinal[5] = T0 + 90;
            Spinal[6] = T0 + 90;
            Spinal[7] = T0 + 300;
            Spinal[8] = T0 + 300;
            Spinal[9] = T0 + 800;

            int ii;
            int Hsp = 0;    //latency found flag
            double avgBuf, avgBufKan, stdEchi;
            double avg1 = Spinal[0];
            double avg2;
            avgBuf = 0;
            avgBufKan = 0;
            stdEchi = 0;
            double doubleValue;
            //avgBuf
            for (ii = 0; ii < avg1; ii++)
            {
                doubleValue = FileBuffer.buf[ii];
                avgBuf = avgBuf + doubleValue;
                avgBufKan = avgBufKan + (doubleValue * doubleValue);
            }
            avg2 = avgBuf;
            avg2 /= avg1;

            //stdEchi
            avgBufKan = (avgBufKan - avgBuf * avgBuf / avg1) / (avg1 - 1);
            stdEchi = Math.Pow(avgBufKan, 0.5);
            avgBufKan = stdEchi / Math.Pow(avg1, 0.5);

            //Buffseの平均値+平均値の切れ端
            doubleValue = avg2 + 2 * stdEchi;

            // ii stops one past the first sample whose pair passes, so a pair starting at T0 gives
            // latency 1.
            for (ii = Spinal[0]; (ii < Spinal[1]) && (Hsp == 0); ii++)
            {
                if (FileBuffer.buf[ii] >= doubleValue && FileBuffer.buf[ii + 1] >= doubleValue) Hsp = 1;
            }
            if (Hsp == 1)
                eiko[0] = ii - Spinal[0];
            else eiko[0] = 0;
            Hsp = 0;
            j = FileBuffer.TrialFrom;
            // SpikeCount is filled only by psth in PSTHMode 2, so the input count is 0 or stale
            // otherwise.
            int inputSpikeCount = FileBuffer.SpikeCount[ j ];

            for (i = 1; i < 5; i++)
            {
                eiko[i] = 0;
                for (j = Spinal[i * 2]; j < Spinal[i * 2 + 1]; j++)
                    eiko[i] += FileBuffer.buf[j];
            }

            FileBuffer.ABetaSpikeCount = eiko[1];
            FileBuffer.ADeltaSpikeCount = eiko[2];
            FileBuffer.CFiberSpikeCount = eiko[3];
            FileBuffer.PostDischargeSpikeCount = eiko[4];
            FileBuffer.ElecStimLatency = eiko[0];

            FileBuffer.InputSpikeCount = inputSpikeCount;
            // e.g. trials 0..4 with 3 spikes in the first and 25 C-fiber spikes in total give 25 -
            // 3 * 5 = 10.
            FileBuffer.WindUp = FileBuffer.TotalCFiberSpikeCount - (inputSpikeCount * (FileBuffer.TrialTo - FileBuffer.TrialFrom + 1));

            int indexg = 5;
            // Rows 5 to 14 are fixed; per-trial rows and the list row follow from index 15.
            PSTHResult[indexg].Text = "\r\nSpinal PSTH Analysis:";
            PSTHResult[indexg].Show = 0;
            PSTHResult[indexg].Save = 0;
            indexg++;
            PSTHResult[indexg].Text = "\r\n   Latency: ";
            PSTHResult[indexg].Data = FileBuffer.ElecStimLatency;
            PSTHResult[indexg].SaveText = "Latency";
            PSTHResult[indexg].Save = 1;
            indexg++;
            PSTHResult[indexg].Text = "\r\n    Total spike count(0ms - 800ms): ";
            PSTHResult[indexg].Data = FileBuffer.TotalSpikeCount;
            PSTHResult[indexg].SaveText = "Total spike count(0ms - 800ms)";
            PSTHResult[indexg].Save = 1;
            indexg++;
            PSTHResult[indexg].Text = "\r\n    A.Beta spike count(0ms - 20ms): ";
            PSTHResult[indexg].Data = eiko[1];
            PSTHResult[indexg].SaveText = "A.Beta spike count";
            PSTHResult[indexg].Save = 1;
            indexg++;
            PSTHResult[indexg].Text = "\r\n    A.Delta spike count(20ms - 90ms): ";
            PSTHResult[indexg].Data = eiko[2];
            PSTHResult[indexg].SaveText = "A.Delta spike count";
            PSTHResult[indexg].Save = 1;
            indexg++;
            PSTHResult[indexg].Text = "\r\n    C Fiber spike count(90ms - 300ms): ";
            PSTHResult[indexg].Data = eiko[3];
            PSTHResult[indexg].SaveText = "C Fiber spike count";
            PSTHResult[indexg].Save = 1;
            indexg++;
            PSTHResult[indexg].Text = "\r\n    Post-Discharge spike count(300ms - 800ms): ";
            PSTHResult[indexg].Data = eiko[4];
            PSTHResult[indexg].SaveText = "Post-Discharge spike count(300ms - 800ms)";
            PSTHResult[indexg].Save = 1;
            indexg++;
            PSTHResult[indexg].Text = "\r\n    Input spike count: ";
            PSTHResult[indexg].Data = FileBuffer.InputSpikeCount;
            PSTHResult[indexg].SaveText = "Input spike count";
            PSTHResult[indexg].Save = 1;
            indexg++;
            PSTHResult[indexg].Text = "\r\n    Total C Fiber spike count(90ms - 800ms): ";
            PSTHResult[indexg].Data = FileBuffer.TotalCFiberSpikeCount;
            PSTHResult[indexg].SaveText = "Total C Fiber spike count(90ms - 800ms)";
            PSTHResult[indexg].Save = 1;
            indexg++;
            PSTHResult[indexg].Text = "\r\n    Wind Up: ";
            PSTHResult[indexg].Data = FileBuffer.WindUp;
            PSTHResult[indexg].SaveText = "Wind Up";
            PSTHResult[indexg].Save = 1;
            indexg++;

            bufStr = "";
            // Resizing to the same length keeps the existing counts.
            Array.Resize(ref FileBuffer.SpikeCount, FileBuffer.TrialNumbers + 1);

            // One exported row per selected trial, numbered from 1 in SaveText and marked Show -1,
            // while the counts build a comma list, e.g. 3 and 5 give "3,5,".
            for (j = FileBuffer.TrialFrom; j <= FileBuffer.TrialTo; j++)
            {
                bufStr = bufStr + Convert.ToString(FileBuffer.SpikeCount[j]) + ",";
                PSTHResult[indexg].Text = "";
                PSTHResult[indexg].Data = FileBuffer.SpikeCount[j];
                PSTHResult[indexg].StringData = "";
                PSTHResult[indexg].SaveText = "spike count trial " + (j + 1);
                PSTHResult[indexg].Show = -1;
                PSTHResult[indexg].Save = 1;
                indexg++;
            }

            // The list row is not exported; Form1.PasswordValid[6] chooses Show 4, the plain
            // string, or Show 3, the *** mask.
            PSTHResult[indexg].Text = "\r\n    Each trial spike count: \r\n";
            PSTHResult[indexg].Data = 0;
            PSTHResult[indexg].StringData = bufStr;
            PSTHResult[indexg].SaveText = "Wind Up";
            if (Form1.PasswordValid[6] == 1) PSTHResult[indexg].Show = 4; else PSTHResult[indexg].Show = 3;
            PSTHResult[indexg].Save = 0;
            // Records the index of the list row as the last row.
            PSTHResultNumbers = indexg;
        }
  

        /// <summary>
        /// Treats PSTH as repeated events starting at bin T0 every T2 bins, sums T1 bins from each
        /// event start, and lists one total per event in a masked result row.
        /// </summary>
        public void MultiEventAnalysis(ref SpikeFileBuffer FileBuffer, int T0, int T1, int T2)
        {
            string bufStr;
            int[] eiko = new int[1000];
            int[] Spinal = new int[30];

            Spinal[0] = T0;
            Spinal[1] = T1;
            Spinal[2] = T2;
            // The last usable bin is the number of whole bins.
            Spinal[3] = FileBuffer.RecoringTime / FileBuffer.BinSize;

            // A step of 0 is treated as 1.
            if (Spinal[2] == 0) Spinal[2]= 1;
            // Number of events, e.g. 200 bins, T0 20 and T2 30 give (200 - 20) / 30 = 6 events
            // starting at bins 20, 50, 80, 110, 140 and 170.
            int ii = (Spinal[3] - Spinal[0]) / Spinal[2];
            if (ii < 0) ii = 0;     //start point past the end: no events

            Array.Resize(ref FileBuffer.SingleTrialSpikeCounts, ii);

            int i, j;
            for (i = 0; i < ii; i++)
            {
                FileBuffer.SingleTrialSpikeCounts[i] = 0;
            }


            for (i = 0; i < ii; i++)
            {
                // Event i sums bins T0 + i * T2 through T0 + i * T2 + T1 - 1; with T1 larger than
                // T2 the events overlap.
                for (j = 0; j < Spinal[1]; j++)
                {
                    FileBuffer.SingleTrialSpikeCounts[i] += FileBuffer.PSTH[j + i*Spinal[2] + Spinal[0]];
                }
            }

            // Row 5 is an unexported header, row 6 the exported comma list of event totals.
            int indexg = 5;
            PSTHResult[indexg].Text = "\r\nMultiEvent PSTH Analysis:";
            PSTHResult[indexg].Show = 0;
            PSTHResult[indexg].Save = 0;
            indexg++;
            bufStr = "";
            for (j = 0; j < FileBuffer.SingleTrialSpikeCounts.Length;j++ )
            {
                bufStr = bufStr + Convert.ToString(FileBuffer.SingleTrialSpikeCounts[j]) + ",";
            }
            PSTHResult[indexg].Text = "\r\n   Spike counts: \r\n";
            PSTHResult[indexg].Data = 0;
            PSTHResult[indexg].StringData = bufStr;
            PSTHResult[indexg].SaveText = "Spike counts";
            PSTHResult[indexg].Save = 1;
            // Form1.PasswordValid at index PSTHMode + 3 chooses the plain list (4) or the *** mask
            // (3), e.g. mode 0 checks index 3.
            if (Form1.PasswordValid[PSTHMode+3] == 1) PSTHResult[indexg].Show = 4; else PSTHResult[indexg].Show = 3;

            // Records the list row, 6, as the last row.
            PSTHResultNumbers = indexg;
        }
    }
}
