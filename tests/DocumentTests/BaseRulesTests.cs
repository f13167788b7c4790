/*
 * Checks two helpers from the base utility library: the path test that decides whether a file lies
 * under an assistant folder, and the locale wrapper that runs a callback under US English. The
 * locale test changes the current thread's culture, so it restores it in a finally block.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Workplace.Base.Util;
using Xunit;

namespace DocumentTests
{
    public class BaseRulesTests
    {
        [Fact]
        public void IsPossibleAssistantFileLooksAtEveryParentFolder()
        {
            // The temp folder is used as the root so that every path but the last one is absolute.
            string root = Path.GetTempPath();
            Assert.True(AssistantUtil.IsPossibleAssistantFile(Path.Combine(root, ".workplaceassistant", "ws", "a.doc")));
            // A file nested two folders below the assistant folder still counts, so the check
            // walks past the immediate parent.
            Assert.True(AssistantUtil.IsPossibleAssistantFile(Path.Combine(root, ".workplaceassistant", "a", "b", "c.doc")));
            Assert.False(AssistantUtil.IsPossibleAssistantFile(Path.Combine(root, "ws", "a.doc")));
            // A path that ends at the assistant folder itself is not a file inside it.
            Assert.False(AssistantUtil.IsPossibleAssistantFile(Path.Combine(root, "ws", ".workplaceassistant")));
            // The same folder name on a relative path is rejected.
            Assert.False(AssistantUtil.IsPossibleAssistantFile(Path.Combine(".workplaceassistant", "a.doc")));
        }

        /// <summary>
        /// Reports the culture in effect while it runs, or throws when asked, so the test can see
        /// both the culture used inside the wrapper and the culture put back after an exception.
        /// </summary>
        private class CultureProbe : Runnable<string>
        {
            public bool Throw;

            public string Run()
            {
                if (Throw)
                {
                    throw new InvalidOperationException();
                }
                return Thread.CurrentThread.CurrentCulture.Name;
            }
        }

        [Fact]
        public void InDefaultLocaleRunsUnderUsEnglishAndRestoresTheCulture()
        {
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            // A non-US culture is set first, so an en-US result can only come from the wrapper.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("en-US", Workaround.InDefaultLocale(new CultureProbe()));
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentCulture.Name);
                // The wrapper passes the probe's exception on, and the next assertion shows that
                // the culture is restored on that path too.
                Assert.Throws<InvalidOperationException>(() => Workaround.InDefaultLocale(new CultureProbe { Throw = true }));
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentCulture.Name);
            }
            finally
            {
                // Puts back the test runner's culture, so later tests on this thread are
                // unaffected.
                Thread.CurrentThread.CurrentCulture = before;
            }
        }
    }
}
