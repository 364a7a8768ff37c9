/*
 * Shows a pair of dice values as coloured text, marked by what GameBoard.CheckPiece says about
 * each die for the current side. AddIfNotPresent adds each distinct ordered pair to a list once.
 * It shows usable dice in green at OkaySize and unusable ones in black at UnusedSize. Pairs where
 * neither die is usable are shown in red at FailSize. RemoveFatalEntries then drops the red pairs,
 * but only when at least one non-red pair remains. Weight starts at 0 in every constructor.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace StopGame
{
    class DieEntry : TextBlock, INotifyPropertyChanged
    {
        /// <summary>
        /// The sizes double as flags: the constructor bolds any run whose size differs from
        /// UnusedSize, so OkaySize and FailSize runs are bold.
        /// </summary>
        const int OkaySize=24;
        const int UnusedSize=22;
        const int FailSize=20;

        public int Die1 {get;set;}
        public Brush Brush1 {get;set;}
        public int Die2 {get;set;}
        public Brush Brush2 {get;set;}
        public int Weight {get;set;}

        public event PropertyChangedEventHandler PropertyChanged;

        public DieEntry()
        {
            Die1=-1;
            Brush1=Brushes.Black;
            Die2=-1;
            Brush2=Brushes.Black;
            Text="Unknown";
            Weight=0;
        }

        /// <summary>
        /// Setting Text replaces the inlines with plain text, so a copy shows the digits without
        /// per-die colours and sizes.
        /// </summary>
        public DieEntry(DieEntry aFrom)
        {
            Die1=aFrom.Die1;
            Brush1=aFrom.Brush1;
            Die2=aFrom.Die2;
            Brush2=aFrom.Brush2;
            Text=aFrom.Text;
            Weight=aFrom.Weight;
        }

        public DieEntry(int aDie1, Brush aBrush1,int aFontSize1,
                        int aDie2, Brush aBrush2, int aFontSize2)
        {
            Die1=aDie1;
            Brush1=aBrush1;
            Die2=aDie2;
            Brush2=aBrush2;
            // The leading and trailing spaces pad the display, for example dice 3 and 5 render as
            // " 3, 5 ".
            Inlines.Add(" ");
            var run1=new Run(aDie1.ToString())
                { Foreground=Brush1,
                  FontSize=aFontSize1,
                };
            if (aFontSize1!=UnusedSize)
            {
                run1.FontWeight=FontWeights.Bold;
            }
            Inlines.Add(run1);
            Inlines.Add(", ");
            var run2=new Run(aDie2.ToString())
                { Foreground=Brush2,
                  FontSize=aFontSize2
                };
            if (aFontSize2!=UnusedSize)
            {
                run2.FontWeight=FontWeights.Bold;
            }
            Inlines.Add(run2);
            Inlines.Add(" ");
            Weight=0;
        }

        /// <summary>
        /// Raises PropertyChanged for the given name; the auto-properties never call it themselves.
        /// </summary>
        public void NotifyPropertyChanged(string propName)
        {
            PropertyChanged?.Invoke(this,new PropertyChangedEventArgs(propName));
        }

        internal static void AddIfNotPresent(GameBoard aBoard, Player.Side aCurSide, List<DieEntry> buildList,
                                             int aDie1, int aDie2)
        { 
            // The match is on the ordered pair, so (2,4) and (4,2) are both kept as separate
            // entries.
            if (buildList.Find(x=>(x.Die1==aDie1 && x.Die2==aDie2))!=null)
            {
                return;
            }
            string msg;
            int colTaken=-1;
            // The same colTaken, starting at -1, is passed by ref to both checks.
            bool b1=aBoard.CheckPiece(aDie1,aCurSide,ref colTaken,out msg);
            bool b2=aBoard.CheckPiece(aDie2,aCurSide,ref colTaken,out msg);
            Brush brush1 = (b1) ? Brushes.Green : Brushes.Black;
            int fontSize1 = (b1) ? OkaySize : UnusedSize;
            Brush brush2 = (b2) ? Brushes.Green : Brushes.Black;
            int fontSize2 = (b2) ? OkaySize : UnusedSize;
            // If neither die passes, both turn red together, which lets IsFatalEntry test Brush1
            // alone.
            if (!b1 && !b2)
            {
                brush1=Brushes.Red; 
                brush2=Brushes.Red;
                fontSize1 = fontSize2 = FailSize;
            }
            buildList.Add(new DieEntry(aDie1,brush1,fontSize1,aDie2,brush2,fontSize2));
        }

        public override string ToString()
        {
            // Brushes can be null through the six-argument constructor, hence the guard.
            string s1 = Brush1==null ? "null" : Brush1.ToString(); 
            string s2 = Brush2==null ? "null" : Brush2.ToString(); 
            return $"Die1={Die1} ({s1}), Die2={Die2} ({s2}), Weight={Weight}";
        }

        public bool IsFatalEntry()
        {
            return Brush1 == Brushes.Red;
        }

        public static void RemoveFatalEntries(List<DieEntry> buildList)
        {
            // If every entry is red, the method returns early and the list is left untouched
            // rather than emptied.
            bool foundOkay=false;
            foreach(var entry in buildList)
            {
                if (entry.Brush1 != Brushes.Red)
                {
                    foundOkay=true;
                }
            }
            if (!foundOkay)
            {
                return;
            }
            // Walking backwards keeps the remaining indices valid as RemoveAt shifts the later
            // items down.
            for(int i=buildList.Count-1; i>=0; --i)
            {
                if (buildList[i].IsFatalEntry())
                {
                   buildList.RemoveAt(i);
                }
            }
        }
    }
}
