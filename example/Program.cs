/*
 * Stores two settings through one Config, reads them back along with a key never stored, then
 * prints a text resource, the sizes of an icon and an image, and whether an unknown image gives
 * null.
 */
using System;
using SELVARIA.AuthorPoint.Lite;

class Program
{
    static void Main()
    {
        Config config = new Config();
        config.SetConfigSettings("user", "alice");
        config.SetConfigSettings("language", "en");
        Console.WriteLine("user = " + config.GetConfigSettings("user"));
        Console.WriteLine("language = " + config.GetConfigSettings("language"));
        // The quotes make an empty result visible.
        Console.WriteLine("never stored = \"" + config.GetConfigSettings("never stored") + "\"");
        Console.WriteLine("text: " + Config.GetResource("placeholder.txt"));
        Console.WriteLine("app.ico: " + Config.GetAddinIcon("app.ico").Size);
        Console.WriteLine("info.png: " + Config.GetAddinImage("info.png").Size);
        Console.WriteLine("unknown.png: " + (Config.GetAddinImage("unknown.png") == null ? "null" : "a picture"));
    }
}
