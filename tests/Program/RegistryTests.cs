using System.Collections.Specialized;
using Selnodor;
using Xunit;

namespace Selnodor.Tests
{
    public class RegistryTests
    {
        [Fact]
        public void SavedSettings_AreReadBackAfterReload()
        {
            ItiAutoValueSettings reg = ItiRegistry.AutoValue;
            reg.Reload();
            float rateBefore = reg.PrintWidthRate;
            StringCollection wordsBefore = new StringCollection();
            foreach (string s in reg.WordListRecent)
            {
                wordsBefore.Add(s);
            }
            try
            {
                // A value changed by assignment and a list changed in place, as ItiDocument does.
                reg.PrintWidthRate = 1.5f;
                reg.WordListRecent.Add("RegistryTests");
                reg.Save();

                reg.PrintWidthRate = 2f;
                reg.Reload();
                Assert.Equal(1.5f, reg.PrintWidthRate);
                Assert.True(reg.WordListRecent.Contains("RegistryTests"));

                // A value left at its default is read back as the default, not as empty text.
                Assert.Equal(reg.Properties["TypographyCantEndLine"].DefaultValue, reg.TypographyCantEndLine);
            }
            finally
            {
                reg.PrintWidthRate = rateBefore;
                reg.WordListRecent = wordsBefore;
                reg.Save();
            }
        }
    }
}
