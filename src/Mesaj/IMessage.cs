/*
 * Contract of two calls, KisaMesaj and UzunMesaj, each taking a message string.
 */
namespace Mesaj
{
    public interface IMessage
    {
        void KisaMesaj(string mesaj);
        void UzunMesaj(string mesaj);
    }
}
