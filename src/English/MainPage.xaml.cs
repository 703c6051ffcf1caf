/*
 * Shows one word at a time from the CET4.xml resource and lets the user step through the words and
 * save them. BindCET4 marks the times1 setting and calls Bind(0), which parses the XML into list,
 * asks GetPage for the stored index, and fills the text blocks and list boxes. The application
 * bar, built on Loaded, moves the stored indexCET4 by one and calls Bind(1) to reuse list, or
 * appends the index to hardCET4. Since times1 exists only until the first step, GetPage's boundary
 * messages stay silent on first load.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Linq;
using Microsoft.Phone.Shell;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using System.Windows.Resources;
using System.IO;
using System.IO.IsolatedStorage;

namespace English
{
    /// <summary>
    /// CET4视图类
    /// </summary>
    public partial class MainPage : PhoneApplicationPage
    {
        ApplicationBar bar;//底部工具栏
        ApplicationBarIconButton btnPre;//上一条按钮
        ApplicationBarIconButton btnAdd;
        ApplicationBarIconButton btnNext;//下一条按钮
        /// <summary>
        /// Filled only by Bind(0); Bind(1) indexes into it as it is.
        /// </summary>
        List<CET4> list;
        public MainPage()
        {
            // An exception from InitializeComponent or BindCET4 shows the message below and skips
            // hooking Loaded, so no application bar is built.
            try
            {
                InitializeComponent();
                BindCET4();
                this.Loaded += new RoutedEventHandler(MainPage_Loaded);
            }
            catch
            {
                MessageBox.Show("程序出现点小问题，请稍后再试1！");
            }
        }
        /// <summary>
        /// 获取CET4列表
        /// </summary>
        private List<CET4> GetList()
        {
            // Reads the XML packaged as a resource in the English assembly rather than a file in
            // isolated storage.
            StreamResourceInfo Info = Application.GetResourceStream(new Uri("/English;component/CET4.xml", UriKind.Relative));
            StreamReader sr = new StreamReader(Info.Stream);
            XDocument xDoc = XDocument.Parse(sr.ReadToEnd());
            sr.Close();
            List<CET4> words = new List<CET4>();

            // Takes every item element under a wordbook element, in document order, which is the
            // order indexCET4 counts in.
            var q = from item in xDoc.Descendants("wordbook").Descendants("item")
                    select item;
            foreach (XElement subject in q)
            {
                // Element returns null for a missing child, so an item lacking word, phonetic or
                // trans throws here, and Bind's catch reports it.
                string word = subject.Element("word").Value;
                string phonetic = subject.Element("phonetic").Value;
                string transs = subject.Element("trans").Value;
                // Each line of trans is one entry; an empty line still becomes an entry in Tran.
                string[] trans = transs.Split('\n');
                List<string> Tran = new List<string>();
                List<string> Express = new List<string>();
                foreach (string item in trans)
                {
                    // A period wins over a colon: "a.b:c" goes to Tran, "a:b" goes to Express, and
                    // a line with neither also goes to Tran.
                    if (item.Contains("."))
                    {
                        Tran.Add(item);
                    }
                    else if (item.Contains(":"))
                    {
                        Express.Add(item);
                    }
                    else
                    {
                        Tran.Add(item);
                    }
                }
                words.Add(new CET4() { Word = word, Phonetic = phonetic, Tran = Tran, Express = Express });
            }
            return words;
        }
        /// <summary>
        /// 窗体加载事件
        /// </summary>
        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            InitApplicationBar();
        }
        /// <summary>
        /// 绑定CET4单词
        /// </summary>
        private void BindCET4()
        {
            // Only the key's presence matters; GetPage checks Contains and never reads the value.
            IsolatedStorageSettings.ApplicationSettings["times1"] = "";
            Bind(0);
        }
        /// <summary>
        /// 初始化底部工具栏
        /// </summary>
        private void InitApplicationBar()
        {
            try
            {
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
                // Only the three buttons are shown; the ellipsis menu is turned off.
                bar.IsMenuEnabled = false;
                bar.IsVisible = true;
                this.ApplicationBar = bar;
            }
            catch
            {
                MessageBox.Show("程序出现点小问题，请稍后再试2！");
            }
        }
        /// <summary>
        /// 下一条事件
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            // Removing times1 lets GetPage show its boundary messages from now on.
            IsolatedStorageSettings.ApplicationSettings.Remove("times1");
            // The index is stored as a string: "5" is read, becomes 6 and is saved as "6". There
            // is no bound check here; GetPage corrects the value during Bind.
            IsolatedStorageSettings.ApplicationSettings["indexCET4"] = Convert.ToInt32(IsolatedStorageSettings.ApplicationSettings["indexCET4"]) + 1 + "";
            Bind(1);
        }
        /// <summary>
        /// 添加到生词本
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // hardCET4 holds saved indexes, each followed by a comma; saving 17 when it holds
                // "3," gives "3,17,". A leading comma puts every index between two commas, so
                // ",1," is looked for and does not match ",11,".
                if (IsolatedStorageSettings.ApplicationSettings.Contains("hardCET4"))
                {
                    string hardCET4 = IsolatedStorageSettings.ApplicationSettings["hardCET4"] + "";
                    if (("," + hardCET4).Contains("," + IsolatedStorageSettings.ApplicationSettings["indexCET4"] + ","))
                    {
                        MessageBox.Show("已经添加过本条，请勿重复添加！");
                        return;
                    }
                    IsolatedStorageSettings.ApplicationSettings["hardCET4"] = IsolatedStorageSettings.ApplicationSettings["hardCET4"] + "" + IsolatedStorageSettings.ApplicationSettings["indexCET4"] + ",";
                }
                else
                    IsolatedStorageSettings.ApplicationSettings["hardCET4"] = IsolatedStorageSettings.ApplicationSettings["indexCET4"] + ",";
                MessageBox.Show("添加成功！");
            }
            catch
            {
                MessageBox.Show("程序出现点小问题，请稍后再试3！");
            }
        }
        /// <summary>
        /// 上一条事件
        /// </summary>
        private void btnPre_Click(object sender, EventArgs e)
        {
            // Same as next, stepping down: "5" becomes "4", and "0" becomes "-1", which GetPage
            // resets to 0.
            IsolatedStorageSettings.ApplicationSettings.Remove("times1");
            IsolatedStorageSettings.ApplicationSettings["indexCET4"] = Convert.ToInt32(IsolatedStorageSettings.ApplicationSettings["indexCET4"]) - 1 + "";
            Bind(1);
        }
        /// <summary>
        /// 绑定数据源
        /// </summary>
        /// <param name="i">0 时重新加载单词列表</param>
        private void Bind(int i)
        {
            try
            {
                // Any value other than 0 reuses list, so an earlier Bind(0) must have loaded it.
                if (i == 0)
                    list = GetList();
                // GetPage wraps the stored index at the number of words loaded.
                int index = GetPage();
                txt_Word.Text = list[index].Word;
                txt_Phonetic.Text = list[index].Phonetic;
                List<string> tran = list[index].Tran;
                List<Transation> trans = new List<Transation>();
                List<string> express = list[index].Express;
                List<Expression> expressions = new List<Expression>();
                // Each string is wrapped in an object so the list boxes get it through the TranT
                // or ExpressE property.
                foreach (string itemT in tran)
                {
                    trans.Add(new Transation() { TranT = itemT });
                }
                foreach (string itemE in express)
                {
                    expressions.Add(new Expression() { ExpressE = itemE });
                }
                listboxTrans.ItemsSource = trans;
                listboxExpress.ItemsSource = expressions;
            }
            catch
            {
                MessageBox.Show("程序出现点小问题，请稍后再试4！");
            }
        }
        /// <summary>
        /// 获取当前单词
        /// </summary>
        private int GetPage()
        {
            // Reads indexCET4 and keeps it between 0 and list.Count - 1, writing any correction
            // back to the setting.
            int index = 0;
            if (IsolatedStorageSettings.ApplicationSettings.Contains("indexCET4"))
            {
                index = Convert.ToInt32(IsolatedStorageSettings.ApplicationSettings["indexCET4"]);
                // With 100 words, a stored "100" becomes 0, so stepping past the last word starts
                // over at the first.
                if (index >= list.Count)
                {
                    if (!IsolatedStorageSettings.ApplicationSettings.Contains("times1"))
                    {
                        MessageBox.Show("已经是最后一条，将跳入第一条！");
                    }
                    IsolatedStorageSettings.ApplicationSettings["indexCET4"] = "0";
                    index = 0;
                }
                else if (index <= 0)
                {
                    if (!IsolatedStorageSettings.ApplicationSettings.Contains("times1"))
                    {
                        MessageBox.Show("已经是第一条了！");
                    }
                    IsolatedStorageSettings.ApplicationSettings["indexCET4"] = "0";
                    index = 0;
                }
            }
            else
            {
                // No index yet: the first word is shown and "0" is stored so the bar buttons can
                // read it.
                IsolatedStorageSettings.ApplicationSettings["indexCET4"] = "0";
            }
            return index;
        }
    }
    /// <summary>
    /// CET4中文翻译类
    /// </summary>
    public class Transation
    {
        string tranT;

        public string TranT
        {
            get { return tranT; }
            set { tranT = value; }
        }
    }
    /// <summary>
    /// CET4例句翻译
    /// </summary>
    public class Expression
    {
        string expressE;

        public string ExpressE
        {
            get { return expressE; }
            set { expressE = value; }
        }
    }
    /// <summary>
    /// CET4词典列表
    /// </summary>
    public class CET4
    {
        string word;

        public string Word
        {
            get { return word; }
            set { word = value; }
        }
        string phonetic;
        /// <summary>
        /// Both lists are filled by GetList from the lines of the item's trans element.
        /// </summary>
        List<string> tran;
        List<string> express;

        public List<string> Express
        {
            get { return express; }
            set { express = value; }
        }

        public List<string> Tran
        {
            get { return tran; }
            set { tran = value; }
        }

        public string Phonetic
        {
            get { return phonetic; }
            set { phonetic = value; }
        }
    }
}
