/*
 * Loads a tab-separated data file into parallel arrays, computes per-column mean, standard
 * deviation and standard error, and draws the values on a scope surface. The open menu handler
 * calls file_open, which reads up to 1000 lines into Result, checks that every data field parses
 * as a number, then fills StrColumnData, HeaderFile and Data and resets graph and scroll state.
 * file_Add appends the rows of a further file whose first mode field matches, and tags each row in
 * IndexData with its file number. Both then call Mean_SDAnalysis, which runs only while
 * ApplyAnalysis is 0, before the table, scale and graph routines.
 */
namespace Melnevik
{
    using System;
    using System.IO;
    using System.ComponentModel;
    using System.Drawing;
    using System.Management;
    using System.Windows.Forms;

    public partial class Statitical : System.Windows.Forms.Form
    {
        Label[,] LblData=new Label[100,100];
        Label[] LblHeaderFile=new Label[5];
        Label[] LblIndex = new Label[100];
        Label[] LblIDFile = new Label[100];
        Label[] LblTest =new Label[2];
        Label[,] Lblanalyis=new Label[100,100];
        public Color[] LineColor=new Color[50];
        /// <summary>
        /// Set to 1 when file_open rejects a file; file_Add sets AddFileError the same way.
        /// </summary>
        int FileOpenError=0;
        /// <summary>
        /// Count of files in the current data set: file_open sets it to 1 and each accepted
        /// file_Add raises it by one. It indexes FileProperti and the per-file statistic arrays.
        /// </summary>
        int Filenumber = 0;
        int AddFileError=0;
        /// <summary>
        /// Entry 1 describes the opened file and each later entry an added file; entry 0 is not
        /// written here.
        /// </summary>
        public FileOpenProperti[] FileProperti =new FileOpenProperti[50];
        /// <summary>
        /// file_Add resizes this to one slot per file number.
        /// </summary>
        int[] HoldAddMean=new int[1];
        int OffsetHoldRow=0;
        int MeanGeraph=0;
        int GeraphMean=0;
        int HoldColumnGeraph=0;
        int HoldRowGeraph=1;
        /// <summary>
        /// Gate for Mean_SDAnalysis: 0 means the statistics must be recomputed, 1 means they are
        /// current and a further call does nothing.
        /// </summary>
        int ApplyAnalysis=0;
        double[] HScale=new double[100];
        double MinHold=Math.Pow(2,32);
        double MaxHold=-Math.Pow(2,32);
        int HoldNumbers=1;
        int ShowRowMode=0;
        int ShowColumnMode=0;
        string[] ConfigStr=new string[1000];
        int FindeAnalysisScale=0;
        int FindeDataScale=0;
        int AnalysisMode=0;
        int ZoomMode=0;
        int ZoomColumn=0;
        int ZoomRow=0;
        public int HorizentalOffset=0;
        public int VerticalOffset=0;
        int ColumnFrom=0;
        int ColumnTo=0;
        int NColumn=18;
        int NRow=10;
        int WidthColumn=10;
        string opened_filename = "";
        int BaseLineID=-1;
        int MeanBaseLine=0;
        int MouseButton=0;
        int SelectedRow=-1;
        /// <summary>
        /// While this is 0, file_open builds the table with DrawTable; otherwise it clears the old
        /// lists first and updates the table with EditTable.
        /// </summary>
        int FirstDraw=0;

        string[] characters=new string[1000];
        ColumnProperties[] ColumnPropertie=new ColumnProperties[1000];
        CompanyProfile[] Company=new CompanyProfile[3];
        InvoiceTable[] Table1= new InvoiceTable[20];
        /// <summary>
        /// Holds one raw text line per entry, so only the first 1000 lines of a file are read.
        /// </summary>
        public Results[] Result=new Results[1000];
        public Columns[] SelectedColumn=new Columns[1000];

        public Statitical()
        {
        	InitializeComponent();
        }
        /// <summary>
        /// Saves the previous row and column counts before file_open replaces them, and shows a
        /// wait cursor while the file loads.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if(openFileDialog1.ShowDialog()==DialogResult.OK)
            {
            this.Cursor=Cursors.WaitCursor;
            Form1.OpenSample=0;
            OldRowNumbers=RowNumbers;
            OldColumnNumbers=ColumnNumbers;
            file_open();
            this.Cursor=Cursors.Default;
            }
        }
        void file_open()
        {
        int FirstColumn=0;
        int OpenError=0;
		int i=0;
		int j=0;
		int q=0;
        this.Text=openFileDialog1.FileName;
        string filename=openFileDialog1.FileName;

        // Only a reload clears the lists and the held-row flags of the previous data, and it uses
        // the old RowNumbers for that.
        if (FirstDraw!=0)
        {
        Rowlist.Items.Clear();
        Columnlist.Items.Clear();
        Resultlist.Items.Clear();
        ColumnFromCombo.Items.Clear();
        ColumnToCombo.Items.Clear();
        j=0;
        while(j<RowNumbers)
        {
        HoldRow[j]=0;
        j++;
        }
        HoldRowcheck.Checked=false;
        }
        try
        {
        if (File.Exists(filename))
        {
        StreamReader objReader = File.OpenText(filename);
        using (objReader)
                {
                    // Every slot is assigned, so slots past the end of the file become null;
                    // lineRead ends as the number of lines up to the last one read.
                    for ( i= 0; i < Result.Length; i++)
                    {
                        Result[i].Text = objReader.ReadLine();
                        if (Result[i].Text!=null)
                        lineRead=i+1;
                    }
                }
        }
        }
        catch
        {
        OpenError=1;
        this.Close();
        }
        if(OpenError==0)
        {
        try
        {
		ModeFile=Result[0].Text.Split(',');
		Array.Resize(ref NameColumn,1000);
	    NameColumn=Result[1].Text.Split('\t');
		i=0;
        while (i<NameColumn.Length)
        {
            ColumnPropertie[i].Text=NameColumn[i];
            i++;
        }
        
        // A header with fewer than 6 fields leaves fewer than 2 data columns, because the 3
        // leading fields and the last field are not data.
        if  (NameColumn.Length<6)
        OpenError=1;
        // Row arrays get two slots beyond lineRead. HeaderFile uses index 0 for the mode and
        // indexes from 1 for rows, so it needs the extra room.
        Array.Resize(ref StrColumnData,lineRead+2);
        Array.Resize(ref Data,lineRead+2);
        Array.Resize(ref HeaderFile,lineRead+2);
        Array.Resize(ref AnalysisData,lineRead+2);
        Array.Resize(ref RowEnabled,lineRead+2);
        Array.Resize(ref HoldRow,lineRead+2);
        Array.Resize(ref AnalysisMeanData,lineRead+2);
        Array.Resize(ref IndexData,lineRead+2);
        
        // Filenumber still holds the count from before this open (0 on the first), so a first open
        // gives these arrays one slot, index 0, for the combined statistics.
        Array.Resize(ref MeanAddData,Filenumber+1);
        Array.Resize(ref SDAddData,Filenumber+1);
        Array.Resize(ref SEMAddData,Filenumber+1);
        
        q=0;
        while(q<=Filenumber)
        {
        Array.Resize(ref MeanAddData[q],NameColumn.Length+1);
        Array.Resize(ref SDAddData[q],NameColumn.Length+1);
        Array.Resize(ref SEMAddData[q],NameColumn.Length+1);
        q++;
        }

        i=0;
        while(i<=lineRead)
        {
        IndexData[i]=0;
        RowEnabled[i]=1;
        Array.Resize(ref StrColumnData[i],NameColumn.Length+1);
        Array.Resize(ref HeaderFile[i],3);
        Array.Resize(ref Data[i],NameColumn.Length+1);
        AnalysisData[i]=new double[NameColumn.Length+1];
        Array.Resize(ref AnalysisMeanData[i],NameColumn.Length+1);
        Array.Resize(ref MeanData,NameColumn.Length+1);
        Array.Resize(ref SDData,NameColumn.Length+1);
        Array.Resize(ref SEMData,NameColumn.Length+1);
        Array.Resize(ref HoldColumn,NameColumn.Length+1);
        i++;
        }
        i=2;
        // Data line i is stored at row i-2. The checked fields run from index 3 to the one before
        // the last header field.
        while(i<lineRead)
        {
            StrColumnData[i-2]=Result[i].Text.Split('\t');
            // A value that is no number ("?", "!") or is missing makes the file invalid here.
            for (j=3;j<NameColumn.Length-1;j++)
            Convert.ToDouble(StrColumnData[i-2][j]);
			i++;
		}
		if(lineRead<2)
		OpenError=1;
		}
		catch
		{
		OpenError=1;
		// Inside Load the window is closed by Load itself.
		if (FirstDraw!=0)
		this.Close();
		}
		}
		if (OpenError==0)
		{
		// From here on the file is accepted: earlier added files are dropped, and the statistics,
		// baseline and graph selection are reset so they are rebuilt for this data.
		Filenumber=1;
		BaseLineID=-1; SelRowGeraph=0; ApplyAnalysis=0; MeanGeraph=0; FindeAnalysisScale=0;
		FileProperti[Filenumber].Rownumbers=lineRead-2;
        FileProperti[Filenumber].columnnumbers=NameColumn.Length-4;
        FileProperti[Filenumber].IndexRow=Filenumber;
        FileProperti[Filenumber].namefile=filename;
		i=3;

        // Shifts the data column names left by three so that NameColumn[0] is the first data
        // column. Example: header fields A,B,C,X,Y,Z,E give the names X,Y,Z and ColumnNumbers 3.
        while(i<NameColumn.Length-1)
		{
        NameColumn[i-3]=NameColumn[i];
        Columnlist.Items.Add(NameColumn[i-3]);
        ColumnFromCombo.Items.Add(NameColumn[i-3]);
        ColumnToCombo.Items.Add(NameColumn[i-3]);
		i++;
		}
        ColumnNumbers=NameColumn.Length-4;
        ColumnFromCombo.Text=NameColumn[0];
        ColumnToCombo.Text=NameColumn[0];

        Array.Resize(ref EnabledColumn,ColumnNumbers+1);
        i=0;
        while(i<ColumnNumbers)
        {
        EnabledColumn[i]=1;
        i++;
        }
        // HeaderFile[0] keeps the first mode field; the three label fields of data row r land in
        // HeaderFile[r+1].
        HeaderFile[0][0]=ModeFile[0];
        for (i=2;i<lineRead;i++)
        {
        for (j=0;j<3;j++)
        HeaderFile[i-1][j]=StrColumnData[i-2][j];
        for (j=0;j<ColumnNumbers;j++)
        {
            Data[i-2][j]=Convert.ToDouble(StrColumnData[i-2][j+3]);
        }
        }
      	RowNumbers=lineRead-2;

        Rowlist.Items.Add("Mean");
        for (i=0;i<RowNumbers;i++)
        {
        Rowlist.Items.Add("Row"+Convert.ToString(i+1));
        // Every row is tagged with file number 1; file_Add tags its rows with later numbers.
        IndexData[i]=1;
        }
        // Must run after Data and RowNumbers are filled, because the means divide by RowNumbers.
        // ApplyAnalysis was set to 0 above, so it recomputes.
        Mean_SDAnalysis();
        DrawRowGeraph(0,ShowRowMode);
        HorizentalOffset=0;
        VerticalOffset=0;
        hScrollBar1.Value=0;
        vScrollBar1.Value=0;
        vScrollBar1.Visible=true;
        hScrollBar1.Visible=true;
        Step1=0;
        Step2=0;
        VStep1=0;
        VStep2=0;
        if (FirstDraw==0)
        	DrawTable();
        else
        EditTable();
        FirstColumn=0;
        Columnlist.SelectedIndex=FirstColumn;        
        FindeDataScale=0;
        FindeScale();
        FindeAnalysisScale=0;
        AllAnalysis();
        ShowRowMode=0;
        ShowColumnMode=0;
        SimpelMenu.Checked=false;
        ZoomMode=0;
        DrawColumnGeraph(FirstColumn,ShowColumnMode);
        Addmenu.Enabled=true;
        
		vScrollBar1.Maximum=RowNumbers+1;
        }
        else
        {
        MessageBox.Show("File Invalid!","Statitical Analysis");
        FileOpenError=1;
        }
        }
        /// <summary>
        /// Appends the rows of the file chosen in openFileDialog1 to the current data set. The new
        /// file must have the same first mode field as the opened file. Its data rows follow the
        /// existing ones and its header replaces the column names.
        /// </summary>
        void file_Add()
        {
        int OpenError=0;
        int i=0;
        string namefile=openFileDialog1.FileName;
        int LineRead=0;

        try
        {
        if (File.Exists(namefile))
        {
        StreamReader objReader=File.OpenText(namefile);
        using (objReader)
                {
                    for ( i= 0; i < Result.Length; i++)
                    {
                        Result[i].Text = objReader.ReadLine();
                        if (Result[i].Text!=null)
                        LineRead=i+1;
                    }
                }
        }
        }
        catch
        {
        OpenError=1;
        this.Close();
        }
        string[] MorH=new string[1];
        int j=0;
        if(OpenError==0)
        {
        // The counters grow before the mode check. lineRead gains only the new data lines, because
        // the two header lines are counted once. Example: 10 existing rows (lineRead 12) plus a
        // 7-line file give lineRead 17 and 15 rows.
        Filenumber=Filenumber+1;
        FileProperti[Filenumber].Rownumbers=LineRead-2;
        FileProperti[Filenumber].columnnumbers=ColumnNumbers;
        FileProperti[Filenumber].IndexRow=Filenumber;
        FileProperti[Filenumber].namefile=namefile;
        lineRead=lineRead+LineRead-2;
        try
        {
		MorH=Result[0].Text.Split(',');
		if (ModeFile[0]!=MorH[0])
		{
		OpenError=1;
		// Takes back the lineRead increase when the mode does not match.
		lineRead=lineRead-LineRead+2;
		}
		else
		{
		Array.Resize(ref NameColumn,100);
	    NameColumn=Result[1].Text.Split('\t');
		i=0;
        while (i<NameColumn.Length)
        {
            ColumnPropertie[i].Text=NameColumn[i];
            i++;
        }
        
        if  (NameColumn.Length<6)
        OpenError=1;
        Array.Resize(ref StrColumnData,lineRead+2);
        Array.Resize(ref Data,lineRead+2);
        Array.Resize(ref HeaderFile,lineRead+2);
        Array.Resize(ref AnalysisData,lineRead+2);
        Array.Resize(ref RowEnabled,lineRead+2);
        Array.Resize(ref HoldRow,lineRead+2);
        Array.Resize(ref AnalysisMeanData,lineRead+2);
        Array.Resize(ref IndexData,lineRead+2);
        
        Array.Resize(ref MeanAddData,Filenumber+1);
        Array.Resize(ref SDAddData,Filenumber+1);
        Array.Resize(ref SEMAddData,Filenumber+1);
        Array.Resize(ref HoldAddMean,Filenumber+1);

        j=0;
        while(j<=Filenumber)
        {
        Array.Resize(ref MeanAddData[j],NameColumn.Length+1);
        Array.Resize(ref SDAddData[j],NameColumn.Length+1);
        Array.Resize(ref SEMAddData[j],NameColumn.Length+1);
        j++;
        }

        j=0;
        while(j<=lineRead)
        {
        RowEnabled[j]=1;
        Array.Resize(ref StrColumnData[j],NameColumn.Length+1);
        Array.Resize(ref HeaderFile[j],3);
        Array.Resize(ref Data[j],NameColumn.Length+1);
        Array.Resize(ref AnalysisData[j],NameColumn.Length+1);
        Array.Resize(ref AnalysisMeanData[j],NameColumn.Length+1);
        Array.Resize(ref MeanData,NameColumn.Length+1);
        Array.Resize(ref SDData,NameColumn.Length+1);
        Array.Resize(ref SEMData,NameColumn.Length+1);
        Array.Resize(ref HoldColumn,NameColumn.Length+1);
        j++;
        }

        for(j=2;j<LineRead;j++)
        {
            StrColumnData[j-2+lineRead-LineRead]=Result[j].Text.Split('\t');
            // As on open, a value that is no number makes the file invalid here.
            for (i=3;i<NameColumn.Length-1;i++)
            Convert.ToDouble(StrColumnData[j-2+lineRead-LineRead][i]);
        	// Tags each appended row with this file's number for the per-file statistics.
        	IndexData[j-2+lineRead-LineRead]=Filenumber;
			}
		if(LineRead<2)
		OpenError=1;
		}
		}
		catch
		{
		OpenError=1;
		this.Close();
		}
		}
		if (OpenError==0)
		{
		// File labels are shown once the set holds rows from more than one file.
		if(Filenumber>1)
        {
        j=0;
        while(j<NRow)
        {
        LblIDFile[j].Visible=true;
        j++;
        }
        }

		j=3;
        while(j<NameColumn.Length-1)
		{
        NameColumn[j-3]=NameColumn[j];
        j++;
		}
        // The column count comes from the added file's header, which replaces the names but does
        // not refill Columnlist.
        ColumnNumbers=NameColumn.Length-4;
        ColumnFromCombo.Text=NameColumn[0];
        ColumnToCombo.Text=NameColumn[0];

        Array.Resize(ref EnabledColumn,ColumnNumbers+1);
        j=0;
        while(j<ColumnNumbers)
        {
        EnabledColumn[j]=1;
        j++;
        }

        HeaderFile[0][0]=ModeFile[0];
        for (i=2;i<LineRead;i++)
        {
        for (j=0;j<3;j++)
        HeaderFile[i-1+lineRead-LineRead][j]=StrColumnData[i-2+lineRead-LineRead][j];
        for (j=0;j<ColumnNumbers;j++)
        {
            Data[i-2+lineRead-LineRead][j]=Convert.ToDouble(StrColumnData[i-2+lineRead-LineRead][j+3]);
        }
        }
     
        Rowlist.Items.Clear();
        StatisCombo.Items.Clear();
      	RowNumbers=lineRead-2;

        // Row list order: the combined mean, then one mean entry per file numbered from 1, then
        // every row.
        Rowlist.Items.Add("Mean");
        for (i=1;i<=Filenumber;i++)
        {
        Rowlist.Items.Add("Mean"+i);
        }
        for (i=0;i<RowNumbers;i++)
        {
        Rowlist.Items.Add("Row"+Convert.ToString(i+1));
        }

        // Forces Mean_SDAnalysis to recompute over the enlarged data.
        ApplyAnalysis=0;
        Mean_SDAnalysis();
        DrawRowGeraph(0,ShowRowMode);
        HorizentalOffset=0;
        VerticalOffset=0;
        hScrollBar1.Value=0;
        vScrollBar1.Value=0;
        Step1=0;
        Step2=0;
        VStep1=0;
        VStep2=0;
        if (FirstDraw==0)
          DrawTable();
        else
        EditTable();

        j=0;
        Columnlist.SelectedIndex=j;
        // The statistics list was cleared above; it is refilled also when column 0 was already selected.
        Columnlist_SelectedIndexChanged(null, null);
        FindeDataScale=0;
        FindeScale();
        FindeAnalysisScale=0;
        AllAnalysis();
        ShowRowMode=0;
        ShowColumnMode=0;
        SimpelMenu.Checked=false;
        ZoomMode=0;
        DrawColumnGeraph(j,ShowColumnMode);
        Addmenu.Enabled=true;
        }
        else
        {
        MessageBox.Show("Selected File is not match by previouses file!","Statitical Analysis");
        AddFileError=1;
        }
        }
		/// <summary>
		/// Fills the statistic arrays for all rows and, when more than one file is loaded, for each
		/// file's rows. Means are rounded to one decimal before the deviations use them. SD divides
		/// by the row count, not by one less, and SEM is SD divided by the square root of the
		/// count. Example: values 1, 2, 4 give mean 2.3, SD about 1.248 shown as 1.2, and SEM about
		/// 0.720 shown as 0.7.
		/// </summary>
		void Mean_SDAnalysis()
        {
        int i,j,q;
        double d;
        int hn=0;
        if (ApplyAnalysis==0)
        {
        for (j=0;j<ColumnNumbers;j++)
        {
        MeanData[j]=0;
        for (i=0;i<lineRead-2;i++)
        {
            MeanData[j]=MeanData[j]+Data[i][j];
        }
        // Index 0 of the per-file arrays holds the combined statistics; the rounded mean is also
        // listed in Resultlist.
        MeanData[j]=Math.Round(MeanData[j]/RowNumbers,1);
        MeanAddData[0][j]=MeanData[j];
        Resultlist.Items.Add(Convert.ToString(MeanData[j]));
        }

        d=0;
        for (j=0;j<ColumnNumbers;j++)
        {
           d=0;
           SDData[j]=0;
           SEMData[j]=0;
           for (i=0;i<RowNumbers;i++)
           {
             d=MeanData[j]-Data[i][j];
             SDData[j]=SDData[j]+Math.Pow(d,2);
           }
           SDData[j]=SDData[j]/RowNumbers;
           SDData[j]=Math.Pow(SDData[j],0.5);
           // SDAddData[0] keeps the unrounded SD, while SEMAddData[0] gets the rounded SEM. SEM is
           // taken from the SD before it is rounded.
           SDAddData[0][j]=SDData[j];
           SEMData[j]=SDData[j]/Math.Pow(RowNumbers,0.5);
           SDData[j]=Math.Round(SDData[j],1);
           SEMData[j]=Math.Round(SEMData[j],1);
           SEMAddData[0][j]=SEMData[j];
        }

        if (Filenumber>1)
		{
		j=0;
		q=1;
		// For each file q, hn counts the rows tagged q in IndexData and is reset after each
		// column. A file with no tagged rows gives 0/0, which yields NaN.
		while(q<=Filenumber)
		{
        for (i=0;i<ColumnNumbers;i++)
        {
        MeanAddData[q][i]=0;
        for (j=0;j<lineRead-2;j++)
        {
            if (IndexData[j]==q)
            {
            MeanAddData[q][i]=MeanAddData[q][i]+Data[j][i];
            hn++;
            }
        }
        MeanAddData[q][i]=Math.Round(MeanAddData[q][i]/hn,1);
       	hn=0;
        }

        for (i=0;i<ColumnNumbers;i++)
        {
           d=0;
           SDAddData[q][i]=0;
           SEMAddData[q][i]=0;
           for (j=0;j<lineRead-2;j++)
			{
				if (IndexData[j]==q)
				{
           		d=MeanAddData[q][i]-Data[j][i];
           		SDAddData[q][i]=SDAddData[q][i]+Math.Pow(d,2);
           		hn++;
				}
			}

           SDAddData[q][i]=SDAddData[q][i]/hn;
           SDAddData[q][i]=Math.Pow(SDAddData[q][i],0.5);
           SEMAddData[q][i]=SDAddData[q][i]/Math.Pow(hn,0.5);
           SDAddData[q][i]=Math.Round(SDAddData[q][i],1);
           SEMAddData[q][i]=Math.Round(SEMAddData[q][i],1);
           hn=0;
        }

        q++;
        }
        }
        }       
        // This is set even when nothing was computed, so later calls do nothing until a loader
        // resets the flag.
        ApplyAnalysis=1;
        }

       /// <summary>
       /// Redraws up to 12 columns of the raw table on STScope0, starting 13 columns past
       /// HorizentalOffset.
       /// </summary>
       void RefreshScope()
	   {
        int i,x,RightEdge,l;
        STScope0.Clear(Color.FromArgb(208,215,229));
        int Start=13+HorizentalOffset;
        int end=Start+12;
        if (end>ColumnNumbers)
        end=ColumnNumbers;

        for (i=Start;i<end;i++)
        {
        // The measured widths are stored in ColumnPropertie, but the drawing below uses the even
        // width x.
        ColumnPropertie[i].Widht=(int)StringSize(Convert.ToString(NameColumn[i])).Width+10;
        }
        // Splits the width evenly across the visible columns. If Start is not below end, there
        // is no column to draw and the divisor is kept at 1.
        x=(Form1.MasterWidth-100)/Math.Max(end-Start,1);
        // Example: with Form1.MasterWidth 1300 and 12 visible columns, x is 100, so the column
        // texts centre at 50, 150, and so on, and the separators sit at 0, 100, and so on.
        RightEdge=x;
        for (i=Start;i<end;i++)
        {
         
        // RightEdge is the right edge of the current column; the text is centred at RightEdge-x/2.
        if (i>Start)
        RightEdge=RightEdge+x;        
        STScope0.DrawString(Convert.ToString(NameColumn[i]),Color.Red,RightEdge-(x/2),10);
        STScope0.DrawLine(new Pen(Color.White),RightEdge-x,0,RightEdge-x,400);
        for(l=0;l<lineRead-2;l++)
        {
        // Rows are drawn 20 pixels apart below a 30-pixel header band. The raw fields still
        // hold the three leading fields before column 0.
        STScope0.DrawString(Convert.ToString(StrColumnData[l][i+3]),Color.Black,RightEdge-(x/2),30+(20*l));
        // Each row rule lies 2 pixels above its text line and spans the form width. The loop
        // redraws the rules for every column.
        STScope0.DrawLine(new Pen(Color.White),0,28+(l*(20)),this.Width,28+(l*(20)));
        }
        }

        // Frames the area from 0 to formwidth horizontally and from 0 to 400 vertically.
        STScope0.DrawLine(new Pen(Color.Black),formwidth,0,formwidth,400);
        STScope0.DrawLine(new Pen(Color.Black),0,0,0,400);
        STScope0.DrawLine(new Pen(Color.Black),0,0,formwidth,0);
        STScope0.DrawLine(new Pen(Color.Black),0,400,formwidth,400);
        STScope0.Refresh();
        }

        /// <summary>
        /// Measures str in the form's font on a new Graphics for this form and returns the size in
        /// pixels.
        /// </summary>
        SizeF StringSize(string str)
        {
        Graphics grap=this.CreateGraphics();
        return grap.MeasureString(str,this.Font);
        }
    }

}
