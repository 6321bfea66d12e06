/*
 * Shows a setup window with ten rows of hotkey actions, each row spread across parallel control
 * lists indexed 0 to 9, plus launch options. The constructor fills the rows from App.ActionSetList
 * and the presence choices. It reads the launch options from application settings and from the
 * current user's Run registry key. On OK, SetupOK runs SetupValidate and then SetupDeDupe, and
 * only when both return an empty string does SaveSettings copy the rows back into
 * App.ActionSetList, write the registry and settings, and close with a true result. Input handlers
 * filter description and hotkey text as it is typed, and each row's delete button clears that row
 * on screen only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace HIDnLync2013
{
    /// <summary>
    /// Interaction logic for SetupDialog.xaml
    /// </summary>
    public partial class SetupDialog : Window
    {
        /// <summary>
        /// Parallel per-row control lists: index z in every list refers to the same row z, from 0
        /// to 9, so the order of the controls in each initializer must match across all of them.
        /// </summary>
        private List<TextBox> _description;
        private List<CheckBox> _checkShift;
        private List<CheckBox> _checkCtrl;
        private List<CheckBox> _checkAlt;
        private List<CheckBox> _checkWin;
        private List<TextBox> _hotkey;
        private List<CheckBox> _checkChgState;
        private List<ComboBox> _presenceList;
        private List<CheckBox> _checkChgPn;
        private List<TextBox> _personalNote;
        private List<Button> _btnDelete;
        /// <summary>
        /// One shared list used as the ItemsSource of every row's combo box, so all rows offer the
        /// same choices in the same order.
        /// </summary>
        List<AvailablePresenceStatuses> AllPresenceList = new List<AvailablePresenceStatuses>();

        public SetupDialog(List<AvailablePresenceStatuses> PresenceOptions)
        {
            InitializeComponent();
            _description = new List<TextBox>() {txtId0Description,txtId1Description,txtId2Description,txtId3Description,txtId4Description,txtId5Description,txtId6Description,txtId7Description,txtId8Description,txtId9Description};
            _checkShift = new List<CheckBox>() { cbxId0Shift, cbxId1Shift, cbxId2Shift, cbxId3Shift, cbxId4Shift, cbxId5Shift, cbxId6Shift, cbxId7Shift, cbxId8Shift, cbxId9Shift };
            _checkCtrl = new List<CheckBox>() { cbxId0Ctrl, cbxId1Ctrl, cbxId2Ctrl, cbxId3Ctrl, cbxId4Ctrl, cbxId5Ctrl, cbxId6Ctrl, cbxId7Ctrl, cbxId8Ctrl, cbxId9Ctrl };
            _checkAlt = new List<CheckBox>() { cbxId0Alt, cbxId1Alt, cbxId2Alt, cbxId3Alt, cbxId4Alt, cbxId5Alt, cbxId6Alt, cbxId7Alt, cbxId8Alt, cbxId9Alt };
            _checkWin = new List<CheckBox>() { cbxId0Win, cbxId1Win, cbxId2Win, cbxId3Win, cbxId4Win, cbxId5Win, cbxId6Win, cbxId7Win, cbxId8Win, cbxId9Win };
            _hotkey = new List<TextBox>() { txtId0Key, txtId1Key, txtId2Key, txtId3Key, txtId4Key, txtId5Key, txtId6Key, txtId7Key, txtId8Key, txtId9Key };
            _checkChgState = new List<CheckBox>() { cbxId0ChgState, cbxId1ChgState, cbxId2ChgState, cbxId3ChgState, cbxId4ChgState, cbxId5ChgState, cbxId6ChgState, cbxId7ChgState, cbxId8ChgState, cbxId9ChgState };
            _presenceList = new List<ComboBox>() { cboId0PresenceList, cboId1PresenceList, cboId2PresenceList, cboId3PresenceList, cboId4PresenceList, cboId5PresenceList, cboId6PresenceList, cboId7PresenceList, cboId8PresenceList, cboId9PresenceList };
            _checkChgPn = new List<CheckBox>() { cbxId0ChgPn, cbxId1ChgPn, cbxId2ChgPn, cbxId3ChgPn, cbxId4ChgPn, cbxId5ChgPn, cbxId6ChgPn, cbxId7ChgPn, cbxId8ChgPn, cbxId9ChgPn };
            _personalNote = new List<TextBox>() { txtId0PersonalNote, txtId1PersonalNote, txtId2PersonalNote, txtId3PersonalNote, txtId4PersonalNote, txtId5PersonalNote, txtId6PersonalNote, txtId7PersonalNote, txtId8PersonalNote, txtId9PersonalNote };
            _btnDelete = new List<Button>() { btnId0Delete, btnId1Delete, btnId2Delete, btnId3Delete, btnId4Delete, btnId5Delete, btnId6Delete, btnId7Delete, btnId8Delete, btnId9Delete };
            // Entry u fills row u, so the order of App.ActionSetList decides which row each entry
            // appears in. Rows past the end of this list stay blank and have no ItemsSource.
            // The built-in statuses come first and PresenceOptions are appended after them. If a
            // passed option shares an Id with a built-in one, the search below matches the
            // built-in one first.
            AllPresenceList.Add(new AvailablePresenceStatuses("Available", "LimeGreen", "Available"));
            AllPresenceList.Add(new AvailablePresenceStatuses("Inactive", "Yellow", "Inactive"));
            AllPresenceList.Add(new AvailablePresenceStatuses("Busy", "Red", "Busy"));
            AllPresenceList.Add(new AvailablePresenceStatuses("In A Call", "Red", "In A Call"));
            AllPresenceList.Add(new AvailablePresenceStatuses("In A Meeting", "Red", "In A Meeting"));
            AllPresenceList.Add(new AvailablePresenceStatuses("Presenting", "Purple", "Presenting"));
            AllPresenceList.Add(new AvailablePresenceStatuses("Do Not Disturb", "Purple", "Do Not Disturb"));
            AllPresenceList.Add(new AvailablePresenceStatuses("Be Right Back", "Yellow", "Be Right Back"));
            AllPresenceList.Add(new AvailablePresenceStatuses("Off Work", "Yellow", "Off Work"));
            AllPresenceList.Add(new AvailablePresenceStatuses("Away", "Yellow", "Away"));
            AllPresenceList.Add(new AvailablePresenceStatuses("Appear Offline", "LightSlateGray", "Appear Offline"));
            AllPresenceList.Add(new AvailablePresenceStatuses("Reset Status", "White", "Reset Status"));
            // Appends the caller's statuses in their given order after the built-in ones, so their
            // indexes in the combo boxes start at 12.
            int j = 0;
            while (j < PresenceOptions.Count)
            {
                AllPresenceList.Add(PresenceOptions[j]);
                j = j + 1;
            }
            for (int u = 0; u < App.ActionSetList.Count; u++)
            {
                ActionSet actionSet = App.ActionSetList[u];
                _description[u].Text = actionSet.Description;
                _checkShift[u].IsChecked = actionSet.Shift;
                _checkCtrl[u].IsChecked = actionSet.Ctrl;
                _checkAlt[u].IsChecked = actionSet.Alt;
                _checkWin[u].IsChecked = actionSet.Win;
                _hotkey[u].Text = actionSet.Hotkey;
                _checkChgState[u].IsChecked = actionSet.ChgState;
                _presenceList[u].ItemsSource = AllPresenceList;
                // With the value path set to Id, SelectedValue returns the chosen status's Id,
                // which SaveSettings stores as NewState.
                _presenceList[u].SelectedValuePath = "Id";
                // Selects the first status whose Id equals the stored NewState; if none matches,
                // for example when NewState is empty, the row keeps no selection.
                for (int v = 0; v < AllPresenceList.Count; v++)
                {
                    if (AllPresenceList[v].Id == actionSet.NewState)
                    {
                        _presenceList[u].SelectedIndex = v;
                        break;
                    }
                }
                _checkChgPn[u].IsChecked = actionSet.ChgPn;
                _personalNote[u].Text = actionSet.PersonalNote;
            }
            //Load LaunchOptions
            if (HIDnLync2013.Properties.Settings.Default.MinimiseToTray)
            {
                cbxMinimiseToTray.IsChecked = true;
            }
            else
            {
                cbxMinimiseToTray.IsChecked = false;
            }
            if (HIDnLync2013.Properties.Settings.Default.MinimiseOnLaunch)
            {
                cbxMinimiseOnLaunch.IsChecked = true;
            }
            else
            {
                cbxMinimiseOnLaunch.IsChecked = false;
            }
            // The auto-start box is ticked when a value named HIDnLync2013 exists under the
            // current user's Run key, whatever path that value holds.
            RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
            if (key.GetValue("HIDnLync2013") == null)
            {
                cbxAutoStart.IsChecked = false;
            }
            else
            {
                cbxAutoStart.IsChecked = true;
            }
            key.Close();
            if (HIDnLync2013.Properties.Settings.Default.ResetOnExit)
            {
                cbxResetOnExit.IsChecked = true;
            }
            else
            {
                cbxResetOnExit.IsChecked = false;
            }
        }

        /// <summary>
        /// Saves the settings and validates
        /// </summary>
        private void SetupOK(object sender, RoutedEventArgs e)
        {
            // Validation runs first and duplicate checking only after it passes, so duplicate
            // checking can assume every row with a key also has a modifier. Only when both checks
            // return an empty string are settings saved and the dialog closed with a true result;
            // otherwise an error box is shown and the dialog stays open for correction.
            string s = SetupValidate();
            if (s == string.Empty)
            {
                string q = SetupDeDupe();
                if (q == string.Empty)
                {
                    SaveSettings();
                    DialogResult = true;
                    Close();
                }
                else
                {
                    // The duplicate list is turned into a readable message in the same way as the
                    // incomplete-data list below.
                    if (q.IndexOf(", ") == 0) q = q.Remove(0, 2);
                    if (q.Count(c => c == ',') >= 1)
                    {
                        q = "entries " + q;
                    }
                    else
                    {
                        q = "entry " + q;
                    }
                    int i = q.LastIndexOf(",");
                    if (i != -1) q = q.Remove(i, 1).Insert(i, " & ");
                    q.Trim();
                    // The " & " inserted above sits next to the space that followed the comma, so
                    // double spaces are collapsed.
                    while (q.Contains("  "))
                    {
                        q = q.Replace("  ", " ");
                    }
                    CustomDlgBox dlg = new CustomDlgBox("Setup has duplicate triggers for", q, "Error");
                    dlg.Owner = App.Current.MainWindow;
                    dlg.ShowDialog();
                }
            }
            else
            {
                // Turns the zero-based row list into a message. For example, ", 3, 7" loses its
                // leading ", " to give "3, 7". It has one comma, so it becomes "entries 3, 7". Its
                // last comma is replaced by " & ", and the double space is collapsed, giving
                // "entries 3 & 7". A single ", 4" becomes "entry 4".
                if (s.IndexOf(", ") == 0) s = s.Remove(0, 2);
                if (s.Count(c => c == ',') >= 1)
                {
                    s = "entries " + s;
                }
                else
                {
                    s = "entry " + s;
                }
                int i = s.LastIndexOf(",");
                if (i != -1) s = s.Remove(i, 1).Insert(i, " & ");
                s.Trim();
                while (s.Contains("  "))
                {
                    s = s.Replace("  ", " ");
                }
                // The error box is owned by the application's main window rather than by this
                // dialog.
                CustomDlgBox dlg = new CustomDlgBox("Setup has incomplete data for", s, "Error");
                dlg.Owner = App.Current.MainWindow;
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Validates Setup, Returns string IDs 
        /// </summary>
        public string SetupValidate()
        {
            // Builds ", z" for every failing row, so an empty result means all ten rows passed.
            string s = "";
            for (int z = 0; z < 10; z++)
            {
                if (ValidateActionSet(_checkShift[z].IsChecked.Value, _checkCtrl[z].IsChecked.Value, _checkAlt[z].IsChecked.Value, _checkWin[z].IsChecked.Value, _hotkey[z].Text) == false) s = (s + ", " + z.ToString());
            }
            return s;
        }

        /// <summary>
        /// Validate Action Set
        /// </summary>
        /// <returns></returns>
        public bool ValidateActionSet(bool shift, bool control, bool alt, bool win, string hotkey)
        {
            // A row is valid either when it is completely empty, or when it has at least one
            // modifier and a key. For example, Ctrl with no key fails, and key "A" with no
            // modifier fails. Description, status and note are not checked.
            if (shift == false & control == false & alt == false & win == false & hotkey == string.Empty)
                return true;
            else if ((shift == true | control == true | alt == true | win == true) & hotkey != string.Empty)
                return true;
            else
                return false;
        }

        /// <summary>
        /// De-Dupe Setup, Returns string IDs
        /// </summary>
        public string SetupDeDupe()
        {
            // Compares each row that has a key against every later row, from 9 down to z+1, so
            // each pair is checked once. A row is reported once per later row with identical
            // modifiers and key. Three identical rows 0, 1 and 2 give ", 0, 0, 1".
            string s = "";
            for (int z = 0; z < 10; z++)
            {
                if (_hotkey[z].Text != string.Empty)
                {
                    for (int y = 9; y > z; y--)
                    {
                        if (_checkShift[z].IsChecked.Value == _checkShift[y].IsChecked.Value && _checkCtrl[z].IsChecked.Value == _checkCtrl[y].IsChecked.Value && _checkAlt[z].IsChecked.Value == _checkAlt[y].IsChecked.Value && _checkWin[z].IsChecked.Value == _checkWin[y].IsChecked.Value)
                        {
                            // Row z's key is non-empty here, so a match also means row y has a
                            // key.
                            if (_hotkey[z].Text == _hotkey[y].Text)
                                s = (s + ", " + z.ToString());
                        }
                    }
                }
            }
            return s;
        }

        /// <summary>
        /// Saves Settings
        /// </summary>
        public Boolean SaveSettings()
        {
            //Save OS Startup
            RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
            // When the value already exists it is left unchanged, so an existing entry with a
            // different path is kept. When unticked, the value is removed only if it is present.
            if (cbxAutoStart.IsChecked == true)
            {
                // The executable path is wrapped in quotes so that a path containing spaces is
                // read as a single command.
                if (key.GetValue("HIDnLync2013") == null) key.SetValue("HIDnLync2013", "\"" + Assembly.GetExecutingAssembly().Location + "\"");
            }
            else
            {
                if (key.GetValue("HIDnLync2013") != null) key.DeleteValue("HIDnLync2013");
            }
            key.Close();

            //Send Controls values to ActionSetList Class
            for (int z = 0; z < 10; z++)
            {
                App.ActionSetList[z].Description = _description[z].Text;
                if (_checkShift[z].IsChecked == true)
                {
                    App.ActionSetList[z].Shift = true;
                }
                else
                {
                    App.ActionSetList[z].Shift = false;
                }
                if (_checkCtrl[z].IsChecked == true)
                {
                    App.ActionSetList[z].Ctrl = true;
                }
                else
                {
                    App.ActionSetList[z].Ctrl = false;
                }
                if (_checkAlt[z].IsChecked == true)
                {
                    App.ActionSetList[z].Alt = true;
                }
                else
                {
                    App.ActionSetList[z].Alt = false;
                }
                if (_checkWin[z].IsChecked == true)
                {
                    App.ActionSetList[z].Win = true;
                }
                else
                {
                    App.ActionSetList[z].Win = false;
                }
                App.ActionSetList[z].Hotkey = _hotkey[z].Text;
                if (_checkChgState[z].IsChecked == true)
                {
                    App.ActionSetList[z].ChgState = true;
                }
                else
                {
                    App.ActionSetList[z].ChgState = false;
                }
                // A row with no selection, such as a deleted row or a row that was never filled,
                // stores an empty NewState.
                if (_presenceList[z].SelectedIndex == -1)
                {
                    App.ActionSetList[z].NewState = "";
                }
                else
                {
                    App.ActionSetList[z].NewState = _presenceList[z].SelectedValue.ToString();
                }
                if (_checkChgPn[z].IsChecked == true)
                {
                    App.ActionSetList[z].ChgPn = true;
                }
                else
                {
                    App.ActionSetList[z].ChgPn = false;
                }
                App.ActionSetList[z].PersonalNote = _personalNote[z].Text;
            }
            // Only the settings writes are inside this block; registry errors above are not caught
            // here. A failure shows an error box, and the method still returns true.
            try
            {
                HIDnLync2013.Properties.Settings.Default.ActionSet0 = App.ActionSetList[0].ConvertToString();
                HIDnLync2013.Properties.Settings.Default.ActionSet1 = App.ActionSetList[1].ConvertToString();
                HIDnLync2013.Properties.Settings.Default.ActionSet2 = App.ActionSetList[2].ConvertToString();
                HIDnLync2013.Properties.Settings.Default.ActionSet3 = App.ActionSetList[3].ConvertToString();
                HIDnLync2013.Properties.Settings.Default.ActionSet4 = App.ActionSetList[4].ConvertToString();
                HIDnLync2013.Properties.Settings.Default.ActionSet5 = App.ActionSetList[5].ConvertToString();
                HIDnLync2013.Properties.Settings.Default.ActionSet6 = App.ActionSetList[6].ConvertToString();
                HIDnLync2013.Properties.Settings.Default.ActionSet7 = App.ActionSetList[7].ConvertToString();
                HIDnLync2013.Properties.Settings.Default.ActionSet8 = App.ActionSetList[8].ConvertToString();
                HIDnLync2013.Properties.Settings.Default.ActionSet9 = App.ActionSetList[9].ConvertToString();

                if (cbxMinimiseToTray.IsChecked == true)
                {
                    HIDnLync2013.Properties.Settings.Default.MinimiseToTray = true;
                }
                else
                {
                    HIDnLync2013.Properties.Settings.Default.MinimiseToTray = false;
                }
                if (cbxMinimiseOnLaunch.IsChecked == true)
                {
                    HIDnLync2013.Properties.Settings.Default.MinimiseOnLaunch = true;
                }
                else
                {
                    HIDnLync2013.Properties.Settings.Default.MinimiseOnLaunch = false;
                }
                if (cbxResetOnExit.IsChecked == true)
                {
                    HIDnLync2013.Properties.Settings.Default.ResetOnExit = true;
                }
                else
                {
                    HIDnLync2013.Properties.Settings.Default.ResetOnExit = false;
                }
                // Only this call persists the ten serialized rows and the three launch options;
                // until then the values exist only in memory.
                HIDnLync2013.Properties.Settings.Default.Save();
            }
            catch
            {
                CustomDlgBox dlg = new CustomDlgBox("Error saving user settings", "", "Error");
                dlg.Owner = App.Current.MainWindow;
                dlg.ShowDialog();
            }
            return true;
        }

        /// <summary>
        /// Cancels out of Setup and closes window
        /// </summary>
        private void SetupCancel(object sender, RoutedEventArgs e)
        {
            // Closes without writing anything, so edits and row deletions made in the dialog are
            // discarded.
            Close();
        }

        /// <summary>
        /// Removes commas from descriptions
        /// </summary>
        private void DescTextChanged(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).Text =
            System.Text.RegularExpressions.Regex.Replace((sender as TextBox).Text, "[,]", "");
            (sender as TextBox).CaretIndex = (sender as TextBox).Text.Length;
        }

        /// <summary>
        /// Keeps only the first character, upper-cases it, and drops it if it is not a letter or
        /// digit. For example, pasting "ab" leaves "A", and typing "!" leaves an empty box. Each
        /// assignment to Text raises this event again, and later passes find nothing to change.
        /// </summary>
        private void HotkeyTextChanged(object sender, RoutedEventArgs e)
        {
            if ((sender as TextBox).Text.Length > 1)
            {
                (sender as TextBox).Text = (sender as TextBox).Text.Substring(0, 1);
            }
            (sender as TextBox).Text = (sender as TextBox).Text.ToUpper();
            (sender as TextBox).Text =
            System.Text.RegularExpressions.Regex.Replace((sender as TextBox).Text, "[^a-zA-Z0-9]", "");
        }

        /// <summary>
        /// Keeps the caret at the end of the note as its text changes.
        /// </summary>
        private void PNTextChanged(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).CaretIndex = (sender as TextBox).Text.Length;
        }

        /// <summary>
        /// Puts the caret after the existing text whenever the box gains focus, so typing appends
        /// to it.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).CaretIndex = (sender as TextBox).Text.Length;
        }

        /// <summary>
        /// The row is found by the clicked button's position in _btnDelete. Clearing only resets
        /// that row's controls, and the cleared row is saved as empty only when OK succeeds. Focus
        /// then returns to the row's description box.
        /// </summary>
        private void btnDelete(object sender, RoutedEventArgs e)
        {
            Button btnDelete = (Button)sender;
            int i = _btnDelete.IndexOf(btnDelete);
            _description[i].Text = string.Empty;
            _checkShift[i].IsChecked = false;
            _checkCtrl[i].IsChecked = false;
            _checkAlt[i].IsChecked = false;
            _checkWin[i].IsChecked = false;
            _hotkey[i].Text = string.Empty;
            _checkChgState[i].IsChecked = false;
            // An index of -1 leaves no selection, so SaveSettings will store an empty NewState for
            // this row.
            _presenceList[i].SelectedIndex = -1;
            _checkChgPn[i].IsChecked = false;
            _personalNote[i].Text = string.Empty;
            _description[i].Focus();
        }

        /// <summary>
        /// When a combo box becomes enabled with nothing shown, the first entry is selected, which
        /// is "Available" for rows using the shared list. Disabling a combo box leaves its
        /// selection as it was.
        /// </summary>
        private void cboPresenceList_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((sender as ComboBox).IsEnabled && (sender as ComboBox).Text == string.Empty)
            {
                (sender as ComboBox).SelectedIndex = 0;
            }
        }
    }
}
