/*
 * Checks the static resource lookups on Config. Each listed image name gives a picture, while
 * unknown names and names that differ only by letter case give null. Only app.ico is known as an
 * icon, and text resources are found by the end of their name.
 */
using SELVARIA.AuthorPoint.Lite;
using Xunit;

public class ResourceTests
{
    [Fact]
    public void GetAddinImageGivesAPictureForEachListedNameAndNullForOthers()
    {
        string[] names = {
            "ap_01.png", "update.gif", "customer_xp.png", "how_does_xp.png", "info.png", "install_ap.png",
            "install_ap_xp.png", "online_help_xp.png", "options.png", "options_xp.png", "send_xp.png",
            "settings_xp.png", "share.png", "why.png", "why_xp.png", "share_xp.png", "help_mask.bmp",
            "installer_mask.bmp", "settings_mask.bmp", "send_mask.bmp", "upload_mask.bmp", "send_xp_new.gif",
            "install_ap_xp_new.gif", "settings_new.gif", "help_new.gif", "up.gif", "import.gif",
            "Openaplite.bmp", "Openaplite_mask.bmp" };
        // The name is the assertion message, so a failure shows which image was missing.
        foreach (string name in names)
            Assert.True(Config.GetAddinImage(name) != null, name);
        Assert.Null(Config.GetAddinImage("unknown.png"));
        Assert.Null(Config.GetAddinImage("Info.png"));
    }

    [Fact]
    public void GetAddinIconKnowsOnlyAppIco()
    {
        Assert.NotNull(Config.GetAddinIcon("app.ico"));
        Assert.Null(Config.GetAddinIcon("App.ico"));
    }

    [Fact]
    public void GetResourceMatchesTheEndOfTheResourceName()
    {
        Assert.StartsWith("Placeholder", Config.GetResource("SELVARIA.AuthorPoint.Lite.Resources.placeholder.txt"));
        // Only the tail of the full resource name is given, and it is still found because matching
        // is by ending.
        Assert.StartsWith("Placeholder", Config.GetResource("holder.txt"));
        Assert.Null(Config.GetResource("missing.txt"));
    }
}
