/*
 * Contract to resize image bytes or an image file, returning bytes.
 */
namespace SellaRa
{
    public interface IMediaService
    {
        byte[] ResizeImage(byte[] imageData, float width, float height);
        byte[] ResizeImage(string imagePath, float width, float height);
    }
}
