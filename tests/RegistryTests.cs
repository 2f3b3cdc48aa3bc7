using System.Collections;
using Microsoft.Win32;
using Utility;
using Xunit;

public class RegistryTests
{
    const string KEY = "Software\\PellabexTests\\clsRegistry";

    [Fact]
    public void EachKindOfValueIsWrittenAndReadBack()
    {
        var reg = new clsRegistry();
        try
        {
            Assert.Null(reg.GetStringValue(Registry.CurrentUser, KEY, "Line_Color"));
            Assert.Equal(0u, reg.GetDWORDValue(Registry.CurrentUser, KEY, "Zoom"));

            reg.SetStringValue(Registry.CurrentUser, KEY, "Line_Color", "MediumBlue");
            reg.SetDWORDValue(Registry.CurrentUser, KEY, "Zoom", 150);
            reg.SetMultiStringValue(Registry.CurrentUser, KEY, "4", new ArrayList { "winword.exe", "powerpnt.exe" });

            Assert.Equal("MediumBlue", reg.GetStringValue(Registry.CurrentUser, KEY, "Line_Color"));
            Assert.Equal(150u, reg.GetDWORDValue(Registry.CurrentUser, KEY, "Zoom"));
            var apps = new ArrayList();
            reg.GetMultiStringValue(Registry.CurrentUser, KEY, "4", apps);
            Assert.Equal(new object[] { "winword.exe", "powerpnt.exe" }, apps.ToArray());
        }
        finally
        {
            Registry.CurrentUser.DeleteSubKeyTree("Software\\PellabexTests", false);
        }
    }
}
