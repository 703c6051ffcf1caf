/*
 * Shows one word entry at a time from a bundled XML word list, keeping the current position as a
 * string under "indexGraduate" in isolated storage settings. The constructor parses the list and
 * binds the stored index, then builds an application bar. Its previous and next buttons step that
 * index and rebind from the cached list, and its middle button appends the index to a
 * comma-terminated list under "HardGraduate". GetPage brings the index back into range before each
 * display, and shows its boundary notices only while the "times3" key is absent.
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
using Microsoft.Phone.Shell;
using System.ComponentModel;
using System.IO.IsolatedStorage;

namespace English
{
    public partial class MainPage2 : PhoneApplicationPage
    {
        private ApplicationBar bar = null;
        private ApplicationBarIconButton btnPre = null;
        private ApplicationBarIconButton btnAdd = null;
        private ApplicationBarIconButton btnNext = null;
        /// <summary>
        /// Cached entries, filled only by Bind(0); later rebinds read this list without reparsing.
        /// </summary>
        List<Graduate> list = null;
        public MainPage2()
        {
            InitializeComponent();

            BindGraduate();
            InitApplicationBar();
        }

        /// <summary>
        /// Maps each item element under wordbook to a Graduate, storing the progress element as
        /// HardDegree. An item missing any of the four child elements makes Element return null and
        /// the Value access throw, which Bind's catch turns into a message.
        /// </summary>
        private List<Graduate> GetList()
        {
            StreamResourceInfo si = Application.GetResourceStream
                    (new Uri("/English;component/Graduate.xml", UriKind.RelativeOrAbsolute));
            StreamReader sr = new StreamReader(si.Stream);
            List<Graduate> list = new List<Graduate>();
            XDocument xDoc = XDocument.Parse(sr.ReadToEnd());
            sr.Close();
            var itemList = from items in xDoc.Descendants("wordbook").
                               Descendants("item")
                           select items;
            foreach (var items in itemList)
            {
                String word = items.Element("word").Value;
                String phonetic = items.Element("phonetic").Value;
                String trans = items.Element("trans").Value;
                String degree = items.Element("progress").Value;
                list.Add(new Graduate() { Word = word, Phonetic = phonetic, Trans = trans, HardDegree = degree });
            }
            return list;
        }

        private void InitApplicationBar()
        {
            try
            {
                // A failure anywhere in building the bar only shows a message, and the page keeps
                // no application bar.
                bar = new ApplicationBar();
                btnPre = new ApplicationBarIconButton(new Uri("/Icons/MB_0006_back.png", UriKind.RelativeOrAbsolute));
                btnPre.Text = "上一条";
                btnPre.Click += new EventHandler(btnPre_Click);

                btnAdd = new ApplicationBarIconButton(new Uri("/Icons/MB_0007_book.png", UriKind.RelativeOrAbsolute));
                btnAdd.Text = "生词本";
                btnAdd.Click += new EventHandler(btnAdd_Click);

                btnNext = new ApplicationBarIconButton(new Uri("/Icons/MB_0006_forward.png", UriKind.RelativeOrAbsolute));
                btnNext.Text = "下一条";
                btnNext.Click += new EventHandler(btnNext_Click);

                bar.Buttons.Add(btnPre);
                bar.Buttons.Add(btnAdd);
                bar.Buttons.Add(btnNext);
                bar.IsMenuEnabled = false;
                bar.IsVisible = true;
                this.ApplicationBar = bar;
            }
            catch
            {
                MessageBox.Show("程序出现点小问题，请稍后再试9！");
            }
        }

        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            base.OnBackKeyPress(e);
        }

        void btnNext_Click(object sender, EventArgs e)
        {
            // Removing times3 lets GetPage show its boundary notices for this step and every later
            // one.
            IsolatedStorageSettings.ApplicationSettings.Remove("times3");
            // The index is stored as a string, so it is parsed, incremented and written back; with
            // 50 entries, "49" becomes "50", which GetPage wraps to 0.
            IsolatedStorageSettings.ApplicationSettings["indexGraduate"] = (Convert.ToInt32(IsolatedStorageSettings.ApplicationSettings["indexGraduate"]) + 1).ToString();
            // Passing 1 makes Bind use the cached list instead of parsing the XML again.
            Bind(1);
        }

        void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsolatedStorageSettings.ApplicationSettings.Contains("HardGraduate"))
                {
                    String indexs = IsolatedStorageSettings.ApplicationSettings["HardGraduate"].ToString();
                    // Prepending a comma puts a comma on both sides of every stored index, so
                    // ",7," matches index 7 in "3,7," but not in "3,17,".
                    if (("," + indexs).Contains("," + IsolatedStorageSettings.ApplicationSettings["indexGraduate"].ToString() + ","))
                    {
                        MessageBox.Show("已经添加过本条，请勿重复添加！");
                        return;
                    }
                    // Each added index carries its own trailing comma, keeping the stored string
                    // in the form "a,b,".
                    IsolatedStorageSettings.ApplicationSettings["HardGraduate"] = IsolatedStorageSettings.ApplicationSettings["HardGraduate"].ToString() + IsolatedStorageSettings.ApplicationSettings["indexGraduate"].ToString() + ",";
                }
                else
                    IsolatedStorageSettings.ApplicationSettings["HardGraduate"] = IsolatedStorageSettings.ApplicationSettings["indexGraduate"].ToString() + ",";
                MessageBox.Show("添加成功！");
            }
            catch
            {
                MessageBox.Show("程序出现点小问题，请稍后再试10！");
            }
        }

        void btnPre_Click(object sender, EventArgs e)
        {
            IsolatedStorageSettings.ApplicationSettings.Remove("times3");
            // Nothing stops the value going below zero here; from "0" this writes "-1", and
            // GetPage maps it back to 0.
            IsolatedStorageSettings.ApplicationSettings["indexGraduate"] = (Convert.ToInt32(IsolatedStorageSettings.ApplicationSettings["indexGraduate"]) - 1).ToString();
            Bind(1);
        }

        private void BindGraduate()
        {
            // While times3 is present GetPage stays silent, so an out-of-range index saved on an
            // earlier visit is reset without a notice when the page loads.
            IsolatedStorageSettings.ApplicationSettings["times3"] = "";
            Bind(0);
        }

        private void Bind(int i)
        {
            try
            {
                if (i == 0)
                    list = GetList();
                int index = GetPage();
                // GetPage has already brought the index into 0..Count-1, so these reads stay in
                // range whenever the list is non-empty.
                txt_Word.Text = list[index].Word;
                txt_Phonetic.Text = list[index].Phonetic;
                txt_Trans.Text = list[index].Trans;
                txt_Degree.Text = list[index].HardDegree;
            }
            catch
            {
                MessageBox.Show("程序出现点小问题，请稍后再试11！");
            }
        }

        private int GetPage()
        {
            int page = 0;
            // The number of words loaded bounds the stored index. Any value at or above it wraps
            // to 0.
            int maxPage = list.Count;
            if (IsolatedStorageSettings.ApplicationSettings.Contains("indexGraduate"))
            {
                page = Convert.ToInt32(IsolatedStorageSettings.ApplicationSettings["indexGraduate"]);
                // Wrapping sets the page to 0 and shows only this notice, not the first-item one.
                if (page >= maxPage)
                {
                    if (!IsolatedStorageSettings.ApplicationSettings.Contains("times3"))
                    {
                        MessageBox.Show("已经是最后一条，将跳入第一条！");
                    }
                    IsolatedStorageSettings.ApplicationSettings["indexGraduate"] = "0";
                    page = 0;
                }
                else if (page <= 0)
                {
                    // A stored 0 also takes this branch, so reaching the first entry by pressing
                    // previous shows the first-item notice even though 0 is in range.
                    if (!IsolatedStorageSettings.ApplicationSettings.Contains("times3"))
                    {
                        MessageBox.Show("已经是第一条了！");
                    }
                    IsolatedStorageSettings.ApplicationSettings["indexGraduate"] = "0";
                    page = 0;
                }
            }
            else
            {
                // With no stored index, as on first use, display starts at the first entry with no
                // notice.
                IsolatedStorageSettings.ApplicationSettings["indexGraduate"] = "0";
                page = 0;
            }
            return page;
        }
    }
}
