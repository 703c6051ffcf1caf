/*
 * Shows, one at a time, the CET4.xml words whose positions are stored as a comma-separated string
 * under the "hardCET4" setting, stepping with the application bar's back and forward buttons. The
 * position is kept as a string under "indexCET41" in isolated storage, so it persists between
 * visits. The buttons change it and call Bind, which clamps it through GetPage and binds the word,
 * its phonetic text and two lists split from its translation text. "times2" is set on entry and
 * removed by each button press, so GetPage's boundary messages stay silent on entry and appear
 * only after a press.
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
    public partial class HardCET4 : PhoneApplicationPage
    {
        ApplicationBar bar;

        ApplicationBarIconButton btnPre, btnNext;
        /// <summary>
        /// Every CET4 item in document order; the numbers under "hardCET4" index this list. It is
        /// parsed once, by the Bind(0) call made from the constructor.
        /// </summary>
        List<CET4> listAll;
        public HardCET4()
        {
            InitializeComponent();

            // Runs Bind(0) so listAll is filled before the buttons, which Bind creates, can call
            // Bind(1).
            BindCET4();
        }

        private List<CET4> GetList()
        {
            //读取xml文件的方法
            StreamResourceInfo info = Application.GetResourceStream(new Uri("/English;component/CET4.xml", UriKind.Relative));
            System.IO.StreamReader sr = new StreamReader(info.Stream);
            // The whole resource is read as text and parsed before the reader is closed.
            XDocument xdoc = XDocument.Parse(sr.ReadToEnd());
            sr.Close();
            List<CET4> listAll = new List<CET4>();
            IEnumerable<XElement> items = from q in xdoc.Descendants("wordbook").Descendants("item")
                                          select q;

            foreach (var item in items)
            {
                // A missing word, phonetic or trans child makes Element return null and reading
                // Value throw; the exception surfaces in the catch in Bind.
                string word = item.Element("word").Value;
                string phonetic = item.Element("phonetic").Value;
                string trans = item.Element("trans").Value;
                // The translation text is split into lines, and each line is sorted into one of
                // two lists.
                string[] arrayStr = trans.Split('\n');
                List<string> listTran = new List<string>();
                List<string> listExpress = new List<string>();
                foreach (var line in arrayStr)
                {
                    // A line with a dot goes to Tran even if it also has a colon, so "n. note:
                    // see" counts as a translation. A colon-only line such as "eg: an apple"
                    // becomes an expression. A line with neither, including an empty line left by
                    // a trailing newline, also goes to Tran.
                    if (line.Contains("."))
                        listTran.Add(line);
                    else if (line.Contains(":"))
                        listExpress.Add(line);
                    else
                        listTran.Add(line);
                }
                // Tran and Express keep the line order of the trans text.
                listAll.Add(new CET4 { Word = word, Phonetic = phonetic, Tran = listTran, Express = listExpress });
            }

            return listAll;
        }

        //当是第一次进去该页面是需要执行的绑定动作，里面嵌套了绑定函数bind(),用来保留上次浏览的记录
        private void BindCET4()
        {
            // Marks a fresh entry, so restoring a saved position of 0 does not pop up the
            // first-item message.
            IsolatedStorageSettings.ApplicationSettings["times2"] = "";

            Bind(0);
        }

        /// <summary>
        /// Builds a new bar with back and forward buttons tied to btnPre_Click and btnNext_Click
        /// and installs it on the page. Bind calls this only after finding stored words, and each
        /// call replaces the previous bar.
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
                MessageBox.Show("程序出现点小问题，请稍后再试7！");
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Removing "times2" turns GetPage's messages back on for this step.
            IsolatedStorageSettings.ApplicationSettings.Remove("times2");
            // The key exists here because Bind, which creates these buttons, first runs GetPage,
            // and GetPage writes the key when it is missing.
            IsolatedStorageSettings.ApplicationSettings["indexCET41"] = (Convert.ToInt32(IsolatedStorageSettings.ApplicationSettings["indexCET41"]) + 1).ToString();
            Bind(1);
        }

        // Handle the BackKeyPress event
        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            // The back key is redirected: the default navigation is cancelled and the page
            // navigates to Home.xaml instead of the previous page.
            e.Cancel = true;
            NavigationService.Navigate(new Uri("/Home.xaml", UriKind.RelativeOrAbsolute));
            base.OnBackKeyPress(e);
        }

        private void btnPre_Click(object sender, EventArgs e)
        {
            IsolatedStorageSettings.ApplicationSettings.Remove("times2");
            // From position 0 this stores -1, which GetPage clamps back to 0 with the first-item
            // message.
            IsolatedStorageSettings.ApplicationSettings["indexCET41"] = (Convert.ToInt32(IsolatedStorageSettings.ApplicationSettings["indexCET41"]) - 1).ToString();
            Bind(1);
        }

        /// <summary>
        /// Clamps the position with GetPage and shows txtAlarm in place of the scroll content when
        /// "hardCET4" is absent. Otherwise it installs the bar, parses the XML only when i is 0,
        /// maps the stored numbers to listAll entries and binds the entry at the position. A
        /// non-numeric or out-of-range stored number throws and ends in the error message box.
        /// </summary>
        private void Bind(int i)
        {
            try
            {
                int page = GetPage();
                if (!IsolatedStorageSettings.ApplicationSettings.Contains("hardCET4"))
                {
                    txtAlarm.Visibility = Visibility.Visible;
                    scroll.Visibility = Visibility.Collapsed;
                    return;
                }
                InitApplicationBar();
                if (i == 0)
                    listAll = GetList();
                string tempStr = IsolatedStorageSettings.ApplicationSettings["hardCET4"].ToString();
                // The loop below skips the last split part, which matches a string ending in a
                // comma. For example, "5,9," gives three parts and two words.
                string[] arrayStr = tempStr.Split(',');
                List<CET4> listHard = new List<CET4>();

                // Continuing the example, three parts make position 2 one past the last word.
                // Pressing forward on the second word therefore wraps to the first and stores 0.
                if (page + 1 == arrayStr.Count())
                {
                    page = 0;
                    IsolatedStorageSettings.ApplicationSettings["indexCET41"] = "0";
                }
                for (int j = 0; j < arrayStr.Count() - 1; j++)
                {
                    listHard.Add(listAll[Convert.ToInt32(arrayStr[j])]);
                }

                // page indexes the hard-word subset, not listAll.
                txt_Word.Text = listHard[page].Word;
                txt_Phonetic.Text = listHard[page].Phonetic;
                List<string> tran = listHard[page].Tran;
                // Each string becomes the TranT or ExpressE of a new object. The two resulting
                // lists become the item sources of the two list boxes.
                List<Transation> listTransation = new List<Transation>();
                List<string> express = listHard[page].Express;
                List<Expression> listExpression = new List<Expression>();
                foreach (string item in tran)
                {
                    listTransation.Add(new Transation { TranT = item });
                }
                foreach (string item in express)
                {
                    listExpression.Add(new Expression { ExpressE = item });
                }

                listboxTrans.ItemsSource = listTransation;
                listboxExpress.ItemsSource = listExpression;
            }
            catch
            {
                MessageBox.Show("程序出现点小问题，请稍后再试8！");
            }
        }

        /// <summary>
        /// Reads the saved position from "indexCET41", storing "0" if it is missing. A value of
        /// total or more, or of 0 or less, is reset to 0 and saved, and each case shows its message
        /// unless "times2" exists. A value of 2512 or more is first set to 0 and then also meets
        /// the second check, so outside a fresh entry both messages appear.
        /// </summary>
        private int GetPage()
        {
            int page = 0;
            int total = 2512;

            if (IsolatedStorageSettings.ApplicationSettings.Contains("indexCET41"))
            {
                page = Convert.ToInt32(IsolatedStorageSettings.ApplicationSettings["indexCET41"]);
                if (page >= total)
                {
                    if (!IsolatedStorageSettings.ApplicationSettings.Contains("times2"))
                        MessageBox.Show("已经是最后一条，将跳入第一条！");

                    IsolatedStorageSettings.ApplicationSettings["indexCET41"] = "0";
                    page = 0;
                }
                if (page <= 0)
                {
                    if (!IsolatedStorageSettings.ApplicationSettings.Contains("times2"))
                        MessageBox.Show("已经是第一条了！");
                    IsolatedStorageSettings.ApplicationSettings["indexCET41"] = "0";
                    page = 0;
                }
            }
            else
            {
                IsolatedStorageSettings.ApplicationSettings["indexCET41"] = "0";
            }
            return page;
        }
    }
}
