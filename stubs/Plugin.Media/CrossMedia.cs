// Stand-in for Xam.Plugin.Media (not served by NuGet here). This machine has no camera. The photo
// that the person picks from the gallery is the file named in PhotoToPick; none named means the
// person cancelled; a named file that is not there cannot be handed over, and picking throws, as
// the plugin does when the gallery refuses. The photo is handed on as it is, with no resizing.
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static Media Current { get; } = new Media();
    }

    public class Media
    {
        public string PhotoToPick { get; set; }

        public bool IsCameraAvailable => false;

        public bool IsTakePhotoSupported => false;

        public bool IsPickPhotoSupported => true;

        public Task<bool> Initialize() => Task.FromResult(true);

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Task.FromResult<MediaFile>(null);

        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options)
        {
            if (!string.IsNullOrEmpty(PhotoToPick) && !File.Exists(PhotoToPick))
                throw new FileNotFoundException("The gallery cannot hand over the photo.", PhotoToPick);
            return Task.FromResult(string.IsNullOrEmpty(PhotoToPick) ? null : new MediaFile(Path.GetFullPath(PhotoToPick)));
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize { Full, Large, Medium, Small, Custom }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
        public int CustomPhotoSize { get; set; }
        public int CompressionQuality { get; set; }
    }

    public class StoreCameraMediaOptions : PickMediaOptions
    {
        public string Directory { get; set; }
        public bool SaveToAlbum { get; set; }
        public bool AllowCropping { get; set; }
    }

    public class MediaFile
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Stream GetStream() => File.OpenRead(Path);
    }
}
