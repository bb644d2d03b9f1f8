/// <summary>
/// The game's texts in English; texts with values take them as arguments.
/// </summary>
public class Localization
{
    public string GdprText(string productName)
    {
        return $"Welcome to {productName}!\n\nWe and our partners use your data to show personalised ads, " +
               "measure them and improve the game. You can change this at any time in the settings. " +
               "Read more in our <link=\"https://privacy.example\">privacy policy</link>.";
    }

    public string GameMenuLevel(string level)
    {
        return $"Level {level}";
    }
}
