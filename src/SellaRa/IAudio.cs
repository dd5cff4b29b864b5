/*
 * Declares one operation that plays an audio file given its name.
 */
namespace SellaRa
{
    public interface IAudio
    {
        void PlayAudioFile(string fileName);
    }
}
