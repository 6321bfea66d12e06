using Xunit;

namespace HIDnLync2013.Tests
{
    public class ActionSetTests
    {
        [Fact]
        public void RoundTripKeepsAllTenValuesAndCommasInTheNote()
        {
            ActionSet a = new ActionSet("") { Description = "Meeting", Ctrl = true, Win = true, Hotkey = "M", ChgState = true, NewState = "In A Meeting", ChgPn = true, PersonalNote = "Back at 3, maybe 4, ask Sam" };

            string s = a.ConvertToString();
            ActionSet b = new ActionSet(s);

            Assert.Equal("Meeting,False,True,False,True,M,True,In A Meeting,True,Back at 3, maybe 4, ask Sam", s);
            Assert.Equal(s, b.ConvertToString());
            Assert.Equal("Back at 3, maybe 4, ask Sam", b.PersonalNote);
            Assert.True(b.Ctrl && b.Win && b.ChgState && b.ChgPn);
            Assert.False(b.Shift || b.Alt);
        }

        [Fact]
        public void EmptyOrShortStringGivesBlankFields()
        {
            ActionSet empty = new ActionSet("");
            ActionSet shortSet = new ActionSet("Lunch,True");

            Assert.Equal(",False,False,False,False,,False,,False,", empty.ConvertToString());
            Assert.Equal("Lunch,True,False,False,False,,False,,False,", shortSet.ConvertToString());
        }
    }
}
