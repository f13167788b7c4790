/*
 * Checks the note that CreateFlag builds, and how it is cut so that the caller's flag text plus
 * the note fit in 100 characters.
 */
using System;
using Workplace.Base.UI;
using Xunit;

namespace OutlookTests
{
    public class FlagUtilTests
    {
        [Fact]
        public void CreateFlagFitsTheNoteIntoOneHundredCharacters()
        {
            DateTime published = new DateTime(2026, 3, 4, 10, 30, 0);
            string note = "Published to workspace Sales at " + published.ToShortDateString() + " " + published.ToShortTimeString();

            Assert.Equal(note, FlagUtil.CreateFlag(published, "Sales", null));
            // With caller text present, the note starts on a new line.
            Assert.Equal("\n" + note, FlagUtil.CreateFlag(published, "Sales", "Call back"));

            // 80 characters of caller text leave 20: the first 17 of the note plus "...".
            string cut = FlagUtil.CreateFlag(published, "Sales", new string('x', 80));
            Assert.Equal(20, cut.Length);
            Assert.Equal(("\n" + note).Substring(0, 17) + "...", cut);

            // 97 characters leave only 3, and the result is empty rather than a bare ellipsis.
            Assert.Equal("", FlagUtil.CreateFlag(published, "Sales", new string('x', 97)));
        }
    }
}
