using System;
using System.IO;
using SELVARIA.AuthorPoint.Lite;
using Xunit;

// The tests below change XDG_CONFIG_HOME, which the whole process shares, so no test runs beside
// another (a run with test classes in parallel also crashed Mono's test host once in about 40).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test here gets a new, empty settings folder, since Config places the file under the
// user's config folder, which Mono takes from XDG_CONFIG_HOME.
public class SettingsTests
{
    private readonly string settingsFile;

    public SettingsTests()
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
        settingsFile = Path.Combine(folder, "authorPOINT", "apcommon.config");
    }

    [Fact]
    public void StoredValuesAreReadBackAndReplaced()
    {
        Config config = new Config();
        config.SetConfigSettings("user", "alice");
        config.SetConfigSettings("language", "en");
        Assert.Equal("alice", config.GetConfigSettings("user"));
        Assert.Equal("en", config.GetConfigSettings("language"));
        config.SetConfigSettings("user", "bob");
        Assert.Equal("bob", new Config().GetConfigSettings("user"));
        Assert.Equal("", config.GetConfigSettings("never stored"));
    }

    [Fact]
    public void TheFileHoldsTheSectionEncrypted()
    {
        new Config().SetConfigSettings("user", "alice");
        string text = File.ReadAllText(settingsFile);
        Assert.Contains("configProtectionProvider=\"DataProtectionConfigurationProvider\"", text);
        Assert.DoesNotContain("alice", text);
        Assert.DoesNotContain("user", text);
    }

    [Fact]
    public void AValueThatCannotBeSavedGivesTheCallerAnError()
    {
        // A file where the config folder should be, so the settings folder can't be made.
        File.WriteAllText(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), "");
        Assert.Throws<IOException>(() => new Config().SetConfigSettings("user", "alice"));
    }

    [Fact]
    public void APlainSectionIsReadAndWrittenBackEncrypted()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(settingsFile));
        File.WriteAllText(settingsFile, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration><appSettings><add key=\"user\" value=\"carol\" /></appSettings></configuration>");
        Assert.Equal("carol", new Config().GetConfigSettings("user"));
        string text = File.ReadAllText(settingsFile);
        Assert.Contains("configProtectionProvider=\"DataProtectionConfigurationProvider\"", text);
        Assert.DoesNotContain("carol", text);
    }
}
