namespace Geriatrix3D
{
    /// <summary>
    /// Plain data for one look of the bloom post-process, and the table of presets the game picks
    /// from.
    /// </summary>
    public class BloomSettings
    {
        public readonly string Name;

        // Only the parts of the scene brighter than this (0 to 1) glow.
        public readonly float BloomThreshold;

        // How far the glow spreads, in pixels of the reduced bloom image.
        public readonly float BlurAmount;

        // How much of the glow and of the plain scene go into the final image.
        public readonly float BloomIntensity;
        public readonly float BaseIntensity;

        public BloomSettings(string name, float bloomThreshold, float blurAmount, float bloomIntensity, float baseIntensity)
        {
            Name = name;
            BloomThreshold = bloomThreshold;
            BlurAmount = blurAmount;
            BloomIntensity = bloomIntensity;
            BaseIntensity = baseIntensity;
        }

        public static BloomSettings[] PresetSettings =
        {
            //                Name        Threshold  Blur  Bloom  Base
            new BloomSettings("Default",     0.25f,   4,   1.25f,  1),
            new BloomSettings("Soft",        0,       3,   1,      1),
            new BloomSettings("Strong",      0.5f,    8,   2,      1),
            new BloomSettings("Dim",         0.25f,   4,   1,      0.5f),
            new BloomSettings("Blurry",      0,       2,   1,      0.1f),
            new BloomSettings("Subtle",      0.5f,    2,   1,      1),
        };
    }
}
