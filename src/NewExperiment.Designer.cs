using System.Drawing;
using System.Windows.Forms;

namespace Melnevik
{
    public partial class NewExperiment
    {
        Bitmap bCluster;
        Graphics gCluster;
        Bitmap[] bPSTH1dc = new Bitmap[9];
        Graphics[] PSTH1dc = new Graphics[9];
        Bitmap[] bISIdc = new Bitmap[9];
        Graphics[] ISIdc = new Graphics[9];
        Bitmap[] bFreqdc = new Bitmap[9];
        Graphics[] Freqdc = new Graphics[9];
        Bitmap b9;
        Graphics g9;
        int ProtocolNumber = 0;
        int EnabledTrials = 0;
        public int Event1 = 0;
        public int DemoFilePosition = 0;
        public int DemoFilePositionChanged = 0;
        public long DemoFileLenght = 0;
        public int demo = 0;
        public long current_time = 0;
        double scale = 0;

        private void InitializeComponent()
        {
        }
    }
}
