using System;

namespace HIDnLync2013
{
    /// <summary>
    /// One of the ten action sets: a description, a trigger (modifiers and a hotkey), and
    /// optionally a new status and a personal note. Stored in the settings as one string.
    /// </summary>
    public class ActionSet
    {
        private string aDescription;
        public string Description
        {
            get { return aDescription; }
            set { aDescription = value; }
        }

        private bool aShift;
        public bool Shift
        {
            get { return aShift; }
            set { aShift = value; }
        }

        private bool aCtrl;
        public bool Ctrl
        {
            get { return aCtrl; }
            set { aCtrl = value; }
        }

        private bool aAlt;
        public bool Alt
        {
            get { return aAlt; }
            set { aAlt = value; }
        }

        private bool aWin;
        public bool Win
        {
            get { return aWin; }
            set { aWin = value; }
        }

        private string aHotkey;
        public string Hotkey
        {
            get { return aHotkey; }
            set { aHotkey = value; }
        }

        private bool aChgState;
        public bool ChgState
        {
            get { return aChgState; }
            set { aChgState = value; }
        }

        private string aNewState;
        public string NewState
        {
            get { return aNewState; }
            set { aNewState = value; }
        }

        private bool aChgPn;
        public bool ChgPn
        {
            get { return aChgPn; }
            set { aChgPn = value; }
        }

        private string aPersonalNote;
        public string PersonalNote
        {
            get { return aPersonalNote; }
            set { aPersonalNote = value; }
        }

        /// <summary>
        /// Reads a string made by ConvertToString. The personal note is the last field and keeps
        /// any commas it holds; missing fields give empty texts and false flags.
        /// </summary>
        public ActionSet(string setting)
        {
            string[] f = (setting ?? "").Split(new char[] { ',' }, 10);
            aDescription = Field(f, 0);
            bool.TryParse(Field(f, 1), out aShift);
            bool.TryParse(Field(f, 2), out aCtrl);
            bool.TryParse(Field(f, 3), out aAlt);
            bool.TryParse(Field(f, 4), out aWin);
            aHotkey = Field(f, 5);
            bool.TryParse(Field(f, 6), out aChgState);
            aNewState = Field(f, 7);
            bool.TryParse(Field(f, 8), out aChgPn);
            aPersonalNote = Field(f, 9);
        }

        private static string Field(string[] fields, int index)
        {
            return index < fields.Length ? fields[index] : "";
        }

        /// <summary>
        /// The ten values in order, joined by commas, bools as True/False.
        /// </summary>
        public string ConvertToString()
        {
            return aDescription + "," + aShift + "," + aCtrl + "," + aAlt + "," + aWin + "," + aHotkey + "," + aChgState + "," + aNewState + "," + aChgPn + "," + aPersonalNote;
        }
    }
}
