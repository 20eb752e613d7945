/*
 * WaveMode checks; IsBattle counts TutorialPlay as battle as well as Battle itself.
 */
namespace Battle
{
    public static class WaveModeExtensions
    {
        public static bool IsBattle( this WaveMode self )
        {
            return self == WaveMode.Battle || self == WaveMode.TutorialPlay;
        }

        public static bool IsWaveScrollWait( this WaveMode self )
        {
            return self == WaveMode.WaveScrollWait;
        }
    }
}
