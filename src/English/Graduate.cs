/*
 * Shows, one at a time, the Graduate.xml words whose positions are stored as a comma-separated
 * string under the "HardGraduate" setting, with back and forward buttons on the application bar to
 * step through them. The current position is kept as a string under "indexGraduate1" in isolated
 * storage, so it survives leaving the page. The buttons change it and call Bind, which clamps it
 * through GetPage and fills the text blocks. "times4" is set on entry and removed by each button
 * press, so GetPage's boundary message boxes stay silent on entry and appear only after a press.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using Microsoft.Phone.Controls;
using System.IO;
using System.Xml.Linq;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Shell;

namespace English
{
    public partial class HardGraduate : PhoneApplicationPage
    {
        /// <summary>
        /// Replaced with a new bar on each call to InitApplicationBar, which also assigns it to the
        /// page's ApplicationBar.
        /// </summary>
        ApplicationBar bar;
        ApplicationBarIconButton btnPre, btnNext;
        /// <summary>
        /// Every item of the word list in document order; the numbers stored under "HardGraduate"
        /// index this list. Bind(0) loads it, and Bind(1) reuses it without parsing again.
        /// </summary>
        List<Graduate> listAll;
        public HardGraduate()
        {
            InitializeComponent();

            // Runs Bind(0) so listAll is loaded before the buttons, which Bind creates, can call
            // Bind(1).
            BindGraduate();
        }

        private List<Graduate> GetList()
        {
            //读取xml文件的方法
            StreamResourceInfo info = Application.GetResourceStream(new Uri("/English;component/Graduate.xml", UriKind.RelativeOrAbsolute));
            System.IO.StreamReader sr = new StreamReader(info.Stream);

            List<Graduate> listAll = new List<Graduate>();

            XDocument xdoc;
            xdoc = XDocument.Parse(sr.ReadToEnd());
            sr.Close();
            // Collects every item element under a wordbook element in document order, which fixes
            // the index each word has in listAll.
            IEnumerable<XElement> items = from q in xdoc.Descendants("wordbook").Descendants("item")
                                          select q;

            foreach (var item in items)
            {
                // Each item needs word, phonetic, trans and progress children; if one is missing,
                // Element returns null and reading Value throws, which ends in the catch in Bind
                // and its error box.
                string Word = item.Element("word").Value;
                string Phonetic = item.Element("phonetic").Value;
                string Trans = item.Element("trans").Value;
                string Degree = item.Element("progress").Value;
                listAll.Add(new Graduate { Word = Word, Phonetic = Phonetic, Trans = Trans, HardDegree = Degree });

            }

            return listAll;
        }

        /// <summary>
        /// Builds a two-button bar wired to btnPre_Click and btnNext_Click and installs it. Bind
        /// calls this only after finding stored words, so with no "HardGraduate" setting the page
        /// gets no buttons.
        /// </summary>
        private void InitApplicationBar()
        {
            try
            {
                bar = new ApplicationBar();
                btnPre = new ApplicationBarIconButton(new Uri("/Icons/MB_0006_back.png", UriKind.RelativeOrAbsolute));
                btnPre.Text = "上一条";
                btnPre.Click += new EventHandler(btnPre_Click);
                btnNext = new ApplicationBarIconButton(new Uri("/Icons/MB_0006_forward.png", UriKind.RelativeOrAbsolute));
                btnNext.Text = "下一条";
                btnNext.Click += new EventHandler(btnNext_Click);
                bar.Buttons.Add(btnPre);
                bar.Buttons.Add(btnNext);
                bar.IsMenuEnabled = false;
                bar.IsVisible = true;
                ApplicationBar = bar;
            }
            catch
            {
                MessageBox.Show("程序出现点小问题，请稍后再试5！");
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Removing "times4" lets GetPage show its boundary messages for this step.
            IsolatedStorageSettings.ApplicationSettings.Remove("times4");

            // The key is present here because the buttons only exist after Bind has run GetPage,
            // which writes "0" when the key is missing.
            IsolatedStorageSettings.ApplicationSettings["indexGraduate1"] = (Convert.ToInt32(IsolatedStorageSettings.ApplicationSettings["indexGraduate1"]) + 1).ToString();
            Bind(1);
        }

        // Handle the BackKeyPress event
        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            // The default back navigation is cancelled and the page navigates to Home.xaml instead
            // of returning to the previous page.
            e.Cancel = true;
            NavigationService.Navigate(new Uri("/Home.xaml", UriKind.RelativeOrAbsolute));
            base.OnBackKeyPress(e);
        }

        private void btnPre_Click(object sender, EventArgs e)
        {
            IsolatedStorageSettings.ApplicationSettings.Remove("times4");
            // From position 0 this stores -1, which GetPage clamps back to 0. Because "times4" was
            // just removed, the first-item message is shown; landing on 0 from 1 shows it too.
            IsolatedStorageSettings.ApplicationSettings["indexGraduate1"] = (Convert.ToInt32(IsolatedStorageSettings.ApplicationSettings["indexGraduate1"]) - 1).ToString();
            Bind(1);
        }

        //当是第一次进去该页面是需要执行的绑定动作，里面嵌套了绑定函数bind(),用来保留上次浏览的记录
        private void BindGraduate()
        {
            // Marks a fresh entry, so restoring a saved position of 0 does not pop up the
            // first-item message.
            IsolatedStorageSettings.ApplicationSettings["times4"] = "";
            Bind(0);
        }

        /// <summary>
        /// Clamps the position with GetPage, then shows txtAlarm in place of the scroll content
        /// when "HardGraduate" is absent. Otherwise it installs the bar, parses the XML only when i
        /// is 0, maps the stored numbers to listAll entries and writes the entry at the position to
        /// the text blocks. A non-numeric or out-of-range stored number throws and ends in the
        /// error message box.
        /// </summary>
        private void Bind(int i)
        {
            try
            {
                // GetPage runs before the existence check, so the index setting is created or
                // clamped even when there is nothing to show.
                int page = GetPage();
                if (!IsolatedStorageSettings.ApplicationSettings.Contains("HardGraduate"))
                {
                    scroll.Visibility = Visibility.Collapsed;
                    txtAlarm.Visibility = Visibility.Visible;
                    return;
                }

                InitApplicationBar();
                if (i == 0)
                    listAll = GetList();

                string tempStr = IsolatedStorageSettings.ApplicationSettings["HardGraduate"].ToString();
                // The loop below skips the last split part, which matches a string ending in a
                // comma. For example, "3,7,12," gives four parts, the last of them empty, so
                // listHard holds words 3, 7 and 12.
                string[] arrayStr = tempStr.Split(',');

                // 判断翻完最后一页时，再次翻动将会从第一页开始显示
                if (page + 1 == arrayStr.Count())
                {
                    // Continuing the example, four parts make position 3 one past the last word.
                    // Pressing forward on the third word therefore wraps to the first and stores
                    // 0.
                    page = 0;
                    IsolatedStorageSettings.ApplicationSettings["indexGraduate1"] = "0";
                }

                List<Graduate> listHard = new List<Graduate>();
                for (int j = 0; j < arrayStr.Count() - 1; j++)
                {
                    listHard.Add(listAll[Convert.ToInt32(arrayStr[j])]);
                }

                // page indexes the hard-word subset, not listAll.
                txt_Word.Text = listHard[page].Word;
                txt_Phonetic.Text = listHard[page].Phonetic;
                txt_Trans.Text = listHard[page].Trans;
                txt_Degree.Text = listHard[page].HardDegree;
            }
            catch
            {
                MessageBox.Show("程序出现点小问题，请稍后再试6！");
            }
        }

        /// <summary>
        /// Returns the saved position from "indexGraduate1", storing "0" when the key is missing. A
        /// value of total or more, or of 0 or less, is reset to 0 and saved, with a message unless
        /// "times4" exists. A value at or above total is first set to 0 and then also meets the
        /// second check, so outside a fresh entry both messages appear.
        /// </summary>
        private int GetPage()
        {
            int page = 0;
            int total = 5826;//此题库中单词的总个数

            if (IsolatedStorageSettings.ApplicationSettings.Contains("indexGraduate1"))
            {
                page = Convert.ToInt32(IsolatedStorageSettings.ApplicationSettings["indexGraduate1"]);
                if (page >= total)
                {
                    if (!IsolatedStorageSettings.ApplicationSettings.Contains("times4"))
                        MessageBox.Show("已经是最后一条，将跳入第一条！");
                    IsolatedStorageSettings.ApplicationSettings["indexGraduate1"] = "0";
                    page = 0;
                }
                if (page <= 0)
                {
                    if (!IsolatedStorageSettings.ApplicationSettings.Contains("times4"))
                        MessageBox.Show("已经是第一条了！");
                    IsolatedStorageSettings.ApplicationSettings["indexGraduate1"] = "0";
                    page = 0;
                }
            }
            else
            {
                IsolatedStorageSettings.ApplicationSettings["indexGraduate1"] = "0";
            }
            return page;
        }
    }

    //该类用来代表单个词的所有属性
    public class Graduate
    {
        /// <summary>
        /// Holds one item of the word list as filled by GetList; all four values are the raw
        /// element text.
        /// </summary>
        private string word;

        public string Word
        {
            get { return word; }
            set { word = value; }
        }
        private string phonetic;

        public string Phonetic
        {
            get { return phonetic; }
            set { phonetic = value; }
        }
        private string trans;

        public string Trans
        {
            get { return trans; }
            set { trans = value; }
        }
        private string hardDegree;

        public string HardDegree
        {
            get { return hardDegree; }
            set { hardDegree = value; }
        }
    }
}
