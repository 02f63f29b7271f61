/*
 * Drives MainFrm in a shown window and checks four things: its resources at start, the language
 * dialog, loading a map into the club list and searching it, and that a refused map leaves the
 * held map as it was.
 */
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
                // Show creates the window handle before the controls are read.
                frm.Show();
                Assert.StartsWith("GENIETIME Updater ", frm.Text);
                Assert.NotNull(frm.BackgroundImage);
                Assert.Equal("No", FormParts.Get<ColumnHeader>(frm, "columnHeader1").Text);
                Assert.Equal("Country", FormParts.Get<ColumnHeader>(frm, "columnHeader2").Text);
                Assert.Equal("Language", FormParts.Get<Label>(frm, "labelLanguageChange").Text);
                PictureBox update = FormParts.Get<PictureBox>(frm, "pictureBoxUpdateButton");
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
                ColumnHeader country = FormParts.Get<ColumnHeader>(frm, "columnHeader2");

                // Answer is armed before the click, because the dialog has to be answered from
                // timer ticks while the click handler is still running.
                Answer("radioButtonKorean", "buttonOK");
                FormParts.Call(frm, "labelLanguageChange_Click", frm, EventArgs.Empty);
                Assert.Equal("국가", country.Text);

                Answer("radioButtonEnglish", "buttonCancel");
                FormParts.Call(frm, "labelLanguageChange_Click", frm, EventArgs.Empty);
                // Cancel keeps the Korean text set by the first answer.
                Assert.Equal("국가", country.Text);
            }
        }

        /// <summary>
        /// Once the language dialog is open, checks one of its choices and clicks one of its buttons.
        /// </summary>
        static void Answer(string choice, string button)
        {
            // A Windows Forms timer ticks on this thread's message loop, so it can reach the
            // dialog. It polls every 100 ms until the dialog is open.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                ChangeLanguageFrm dialog = Application.OpenForms.OfType<ChangeLanguageFrm>().FirstOrDefault();
                if (dialog != null)
                {
                    // Disposing first stops further ticks, so the choice is made only once.
                    timer.Dispose();
                    FormParts.Get<RadioButton>(dialog, choice).Checked = true;
                    FormParts.Get<Button>(dialog, button).PerformClick();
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
                // Both clubs of FormParts.Clubs are loaded. Row 1 is the second Data element, with
                // its subitems in No, Country, ClubName order.
                Assert.True((bool)FormParts.Call(frm, "loadGNIFile", FormParts.Map(FormParts.Clubs)));

                ListView list = FormParts.Get<ListView>(frm, "listView1");
                Assert.Equal(new[] { "2", "Japan", "Tokyo Club" },
                    list.Items[1].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                Assert.Equal("Test map", FormParts.Get<Label>(frm, "labelTitle").Text);
                // Built from the creation year 2015, Weeks 26 and the map's 2 clubs.
                Assert.Equal("2015year 26weeks (2club)", FormParts.Get<Label>(frm, "labelInfo").Text);

                FormParts.Get<TextBox>(frm, "textBoxClubname").Text = "Tok";
                FormParts.Call(frm, "pictureBoxClubSearch_Click", frm, EventArgs.Empty);
                // Part of a club name is enough to match, and Single also proves that only Tokyo
                // Club is selected.
                Assert.Equal("2", list.SelectedItems.Cast<ListViewItem>().Single().Text);
            }
        }

        [Fact]
        public void LoadMapRefusesWhatIsNotAMapAndKeepsTheMapBefore()
        {
            // The map held by the Common singleton is used directly, so the first load sets what
            // the refused loads must keep.
            GniFileInfo map = Common.GetInstance().Gnifileinfo;
            Assert.True(map.LoadGNIFile(FormParts.Map(FormParts.Clubs)));

            string plain = Path.GetTempFileName();
            File.WriteAllText(plain, FormParts.Clubs);
            Assert.False(map.LoadGNIFile(plain));
            Assert.False(map.LoadGNIFile(FormParts.Map("not xml")));
            // Replace renames both the opening and closing root tags, leaving well-formed XML
            // whose root is not Dataset.
            Assert.False(map.LoadGNIFile(FormParts.Map(FormParts.Clubs.Replace("Dataset", "Other"))));
            // This is still the first map, because LoadGNIFile assigns its fields only after every
            // value has parsed.
            Assert.Equal("Test map", map.Name);
            Assert.Equal(2, map.Club_count);
        }
    }
}
