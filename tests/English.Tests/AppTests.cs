/*
 * Drives the English app through the console Phone, one user job per test, and checks the texts,
 * list items, printed message boxes and saved settings that result. Each test calls Start, which
 * deletes the settings file and builds a Phone that opens the manifest's start page. Taps, app bar
 * presses and Back then go through Phone, and Said reads and clears what was printed. The helpers
 * find controls by x:Name on the page shown now, so they must be called again after each
 * navigation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Xunit;

// The app keeps its state in statics (Application.Current, ApplicationSettings): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace English.Tests
{
    /// <summary>
    /// Each job as a user does it: the phone starts the app on its start page, then taps, app bar
    /// presses and Back.
    /// </summary>
    public class AppTests
    {
        /// <summary>
        /// Start points Console.Out here, so the lines that MessageBox.Show and the store task
        /// print can be read back through Said.
        /// </summary>
        readonly StringWriter console = new StringWriter();

        /// <summary>
        /// A fresh install: cleared settings, and the console read back for the message boxes.
        /// </summary>
        Phone Start()
        {
            // The file goes before Phone's constructor unloads the cached settings, so words and
            // positions saved by an earlier test are not read back.
            Phone.Uninstall();
            Console.SetOut(console);
            return new Phone();
        }

        /// <summary>
        /// What was printed since the last call.
        /// </summary>
        string Said()
        {
            string said = console.ToString();
            // Clearing lets each Assert.Contains see only the latest steps' output; otherwise a
            // message printed earlier would still match.
            console.GetStringBuilder().Clear();
            return said;
        }

        static string Text(Phone phone, string name)
        {
            return ((TextBlock)phone.Page.FindName(name)).Text;
        }

        static IEnumerable<object> Items(Phone phone, string name)
        {
            return ((ListBox)phone.Page.FindName(name)).ItemsSource.Cast<object>();
        }

        /// <summary>
        /// button is the 1-based app bar position that Phone.Bar takes.
        /// </summary>
        static void Press(Phone phone, int button, int times)
        {
            for (int i = 0; i < times; i++)
                phone.Bar(button);
        }

        [Fact]
        public void HomeOpensEachPage()
        {
            Phone phone = Start();
            Assert.IsType<Home>(phone.Page);
            var titles = new Dictionary<string, string>
            {
                ["btn_CET4"] = "CET4", ["btn_Graduate"] = "Graduate", ["btn_HardCET4"] = "四级生词",
                ["btn_HardGraduate"] = "考研生词", ["aboutSoft"] = "关于", ["yijian"] = "意见", ["help"] = "帮助",
            };
            foreach (KeyValuePair<string, string> pair in titles)
            {
                // Each tap opens a new page; Back takes Home from the back stack, so the next tap
                // is made on Home again.
                phone.Tap(pair.Key);
                Assert.Equal(pair.Value, Text(phone, "PageTitle"));
                phone.Back();
                Assert.IsType<Home>(phone.Page);
            }
            phone.Tap("btn_Goal");
            // btn_Goal opens the store review task, which here only prints; the app stays open.
            Assert.Contains("[Marketplace]", Said());
            Assert.False(phone.Closed);
        }

        [Fact]
        public void Cet4PageStepsThroughTheWordsAndResumes()
        {
            Phone phone = Start();
            phone.Tap("btn_CET4");
            Assert.Equal("abandon", Text(phone, "txt_Word"));
            Assert.Equal("/əˈbændən/", Text(phone, "txt_Phonetic"));
            Assert.Equal(new[] { "vt. 放弃；抛弃；离弃", "n. 放任；放纵" }, Items(phone, "listboxTrans").Select(item => ((Transation)item).TranT));
            Assert.Equal(new[] { "abandon oneself to: 沉溺于" }, Items(phone, "listboxExpress").Select(item => ((Expression)item).ExpressE));
            // Bar 3 steps forward and bar 1 back: abandon becomes ability, then two presses back
            // reach abandon and print the first-word message.
            phone.Bar(3);
            Assert.Equal("ability", Text(phone, "txt_Word"));
            Press(phone, 1, 2);
            Assert.Contains("已经是第一条了！", Said());
            Assert.Equal("abandon", Text(phone, "txt_Word"));
            // Eleven presses from index 0 reach accent at index 11, the last word, so the next
            // press wraps to abandon.
            Press(phone, 3, 11);
            Assert.Equal("accent", Text(phone, "txt_Word"));
            Said();
            phone.Bar(3);
            Assert.Contains("已经是最后一条，将跳入第一条！", Said());
            Assert.Equal("abandon", Text(phone, "txt_Word"));
            Press(phone, 3, 2);
            // Two presses leave aboard shown; Navigate builds a fresh page on the next tap, so the
            // position is kept outside the page object.
            phone.Back();
            phone.Tap("btn_CET4");
            Assert.Equal("aboard", Text(phone, "txt_Word"));
        }

        [Fact]
        public void Cet4WordIsSavedOnceAndWord2IsNotTakenForWord12()
        {
            Phone phone = Start();
            phone.Tap("btn_CET4");
            // Saves index 11, then index 1. The setting lists saved indexes each followed by a
            // comma, giving "11,1,"; "1," already occurs inside "11,", yet the first save of index
            // 1 must still succeed.
            Press(phone, 3, 11);
            phone.Bar(2);
            Assert.Contains("添加成功！", Said());
            Press(phone, 1, 10);
            Assert.Equal("ability", Text(phone, "txt_Word"));
            phone.Bar(2);
            Assert.Contains("添加成功！", Said());
            phone.Bar(2);
            Assert.Contains("已经添加过本条，请勿重复添加！", Said());
            Assert.Equal("11,1,", IsolatedStorageSettings.ApplicationSettings["hardCET4"]);
        }

        [Fact]
        public void GraduatePageStepsThroughTheWords()
        {
            Phone phone = Start();
            phone.Tap("btn_Graduate");
            Assert.Equal(new[] { "abolish", "/əˈbɒlɪʃ/", "vt. 废除；取消", "3" },
                new[] { "txt_Word", "txt_Phonetic", "txt_Trans", "txt_Degree" }.Select(name => Text(phone, name)));
            phone.Bar(3);
            Assert.Equal("abrupt", Text(phone, "txt_Word"));
            phone.Bar(1);
            Assert.Equal("abolish", Text(phone, "txt_Word"));
            // From abolish, four presses reach accommodate, the fifth and last word, so the next
            // press wraps.
            Press(phone, 3, 4);
            Assert.Equal("accommodate", Text(phone, "txt_Word"));
            Said();
            phone.Bar(3);
            Assert.Contains("已经是最后一条，将跳入第一条！", Said());
            Assert.Equal("abolish", Text(phone, "txt_Word"));
        }

        [Fact]
        public void GraduateWordIsSavedOnce()
        {
            Phone phone = Start();
            phone.Tap("btn_Graduate");
            phone.Bar(3);
            phone.Bar(2);
            Assert.Contains("添加成功！", Said());
            phone.Bar(2);
            Assert.Contains("已经添加过本条，请勿重复添加！", Said());
            Assert.Equal("1,", IsolatedStorageSettings.ApplicationSettings["HardGraduate"]);
        }

        [Fact]
        public void Cet4NotebookPagesThroughTheSavedWords()
        {
            Phone phone = Start();
            phone.Tap("btn_HardCET4");
            // An empty notebook shows only txtAlarm: the word area is collapsed and there is no
            // app bar to press.
            Assert.Equal(Visibility.Visible, ((TextBlock)phone.Page.FindName("txtAlarm")).Visibility);
            Assert.Equal(Visibility.Collapsed, ((ScrollViewer)phone.Page.FindName("scroll")).Visibility);
            Assert.Null(phone.Page.ApplicationBar);
            phone.Back();
            phone.Tap("btn_CET4");
            phone.Bar(2);
            Press(phone, 3, 2);
            // Saves abandon (index 0) and aboard (index 2), which the notebook then shows in turn,
            // wrapping.
            phone.Bar(2);
            phone.Back();
            phone.Tap("btn_HardCET4");
            Assert.Equal("abandon", Text(phone, "txt_Word"));
            phone.Bar(2);
            Assert.Equal("aboard", Text(phone, "txt_Word"));
            phone.Bar(2);
            Assert.Equal("abandon", Text(phone, "txt_Word"));
            // Each earlier Back took its page off the back stack, so only Home is left and a
            // second Back closes the app.
            phone.Back();
            Assert.IsType<Home>(phone.Page);
            phone.Back();
            Assert.True(phone.Closed);
        }

        [Fact]
        public void GraduateNotebookPagesThroughTheSavedWords()
        {
            Phone phone = Start();
            phone.Tap("btn_HardGraduate");
            Assert.Equal(Visibility.Visible, ((TextBlock)phone.Page.FindName("txtAlarm")).Visibility);
            Assert.Null(phone.Page.ApplicationBar);
            phone.Back();
            phone.Tap("btn_Graduate");
            Press(phone, 3, 4);
            phone.Bar(2);
            phone.Bar(1);
            // Saves accommodate (index 4), then abuse (index 3); the notebook shows them in that
            // saved order, not list order, with accommodate's degree 5.
            phone.Bar(2);
            phone.Back();
            phone.Tap("btn_HardGraduate");
            Assert.Equal(new[] { "accommodate", "5" }, new[] { "txt_Word", "txt_Degree" }.Select(name => Text(phone, name)));
            phone.Bar(2);
            Assert.Equal("abuse", Text(phone, "txt_Word"));
            phone.Bar(2);
            Assert.Equal("accommodate", Text(phone, "txt_Word"));
            phone.Back();
            Assert.IsType<Home>(phone.Page);
            phone.Back();
            Assert.True(phone.Closed);
        }

        [Fact]
        public void BackOnHomeEndsTheAppAndKeepsTheSettings()
        {
            Phone phone = Start();
            phone.Tap("btn_CET4");
            phone.Bar(3);
            phone.Back();
            Assert.False(phone.Closed);
            phone.Back();
            Assert.True(phone.Closed);
            // No Start here: the file that Quit wrote stays, and the new Phone reads it again as a
            // restart would, so the position resumes at ability.
            Phone again = new Phone();
            again.Tap("btn_CET4");
            Assert.Equal("ability", Text(again, "txt_Word"));
        }
    }
}
