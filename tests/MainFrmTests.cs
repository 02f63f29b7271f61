using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FENVITRO.Tests
{
    public class MainFrmTests
    {
        [Fact]
        public void StartShowsTheWindowWithItsResources()
        {
            using (MainFrm frm = new MainFrm())
            {
                frm.Show();
                Assert.StartsWith("GENIETIME Updater ", frm.Text);
                Assert.NotNull(frm.BackgroundImage);
                Assert.Equal("No", Form.Get<ColumnHeader>(frm, "columnHeader1").Text);
                Assert.Equal("Country", Form.Get<ColumnHeader>(frm, "columnHeader2").Text);
                Assert.Equal("Language", Form.Get<Label>(frm, "labelLanguageChange").Text);
                PictureBox update = Form.Get<PictureBox>(frm, "pictureBoxUpdateButton");
                Assert.False(update.Enabled);
                Assert.NotNull(update.BackgroundImage);
            }
        }

        [Fact]
        public void LanguageChangeSwitchesTextsOnOkOnly()
        {
            using (MainFrm frm = new MainFrm())
            {
                frm.Show();
                ColumnHeader country = Form.Get<ColumnHeader>(frm, "columnHeader2");

                Answer("radioButtonKorean", "buttonOK");
                Form.Call(frm, "labelLanguageChange_Click", frm, EventArgs.Empty);
                Assert.Equal("국가", country.Text);

                Answer("radioButtonEnglish", "buttonCancel");
                Form.Call(frm, "labelLanguageChange_Click", frm, EventArgs.Empty);
                Assert.Equal("국가", country.Text);
            }
        }

        /// <summary>
        /// Once the language dialog is open, checks one of its choices and clicks one of its buttons.
        /// </summary>
        static void Answer(string choice, string button)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                ChangeLanguageFrm dialog = Application.OpenForms.OfType<ChangeLanguageFrm>().FirstOrDefault();
                if (dialog != null)
                {
                    timer.Dispose();
                    Form.Get<RadioButton>(dialog, choice).Checked = true;
                    Form.Get<Button>(dialog, button).PerformClick();
                }
            };
            timer.Start();
        }

        [Fact]
        public void LoadMapFillsTheClubListAndFindClubSelectsAMatch()
        {
            using (MainFrm frm = new MainFrm())
            {
                frm.Show();
                Assert.True((bool)Form.Call(frm, "loadGNIFile", Form.Map(Form.Clubs)));

                ListView list = Form.Get<ListView>(frm, "listView1");
                Assert.Equal(new[] { "2", "Japan", "Tokyo Club" },
                    list.Items[1].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                Assert.Equal("Test map", Form.Get<Label>(frm, "labelTitle").Text);
                Assert.Equal("2015year 26weeks (2club)", Form.Get<Label>(frm, "labelInfo").Text);

                Form.Get<TextBox>(frm, "textBoxClubname").Text = "Tok";
                Form.Call(frm, "pictureBoxClubSearch_Click", frm, EventArgs.Empty);
                Assert.Equal("2", list.SelectedItems.Cast<ListViewItem>().Single().Text);
            }
        }

        [Fact]
        public void LoadMapRefusesWhatIsNotAMapAndKeepsTheMapBefore()
        {
            GniFileInfo map = Common.GetInstance().Gnifileinfo;
            Assert.True(map.LoadGNIFile(Form.Map(Form.Clubs)));

            string plain = Path.GetTempFileName();
            File.WriteAllText(plain, Form.Clubs);
            Assert.False(map.LoadGNIFile(plain));
            Assert.False(map.LoadGNIFile(Form.Map("not xml")));
            Assert.False(map.LoadGNIFile(Form.Map(Form.Clubs.Replace("Dataset", "Other"))));
            Assert.Equal("Test map", map.Name);
            Assert.Equal(2, map.Club_count);
        }
    }
}
