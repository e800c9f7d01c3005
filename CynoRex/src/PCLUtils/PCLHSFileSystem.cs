/*
 * Creates and reuses folders in the app's local storage, writes image, audio and video bytes into
 * uniquely named files there, reads a stored file back into a byte array, and deletes a file by
 * path. The folder methods come first: their IFolder result is what the store methods write into,
 * and each store method returns the new file's full path. That path is what the read and delete
 * methods later take. The only shared state is one random generator behind a lock, which adds a
 * random number to every generated file name.
 */
using System.Threading.Tasks;
using PCLStorage;
using Java.IO;

namespace CynoRex.PCLUtils
{
	public class PCLHsFileSystem
	{
		#region Get Random Number
		/// <summary>
		/// Shared by every caller. The lock below makes sure only one thread uses it at a time.
		/// </summary>
		private static readonly System.Random getrandom = new System.Random();
		private static readonly object syncLock = new object();

		/// <summary>
		/// The upper bound is exclusive, so GetRandomNumber(1, 999999) returns a value from 1 to
		/// 999998.
		/// </summary>
		public static int GetRandomNumber(int min, int max)
		{
			lock (syncLock)
			{ // synchronize
				return getrandom.Next(min, max);
			}
		} 
		#endregion

		#region Folder Creation
		/// <summary>
		/// OpenIfExists makes repeated calls return the existing folder instead of failing, so it
		/// can be called before every store.
		/// </summary>
		public static async Task<IFolder> CreateThumbnailBytesImagesFolder(string Foldername)
		{
			var CreateFolder = await FileSystem.Current.LocalStorage.CreateFolderAsync(Foldername, CreationCollisionOption.OpenIfExists);
			return CreateFolder;
		}

		public static async Task<IFolder> CreateLargeImagesFolder(string Foldername)
		{
			var CreateFolder = await FileSystem.Current.LocalStorage.CreateFolderAsync(Foldername, CreationCollisionOption.OpenIfExists);
			return CreateFolder;
		} 
		#endregion

		#region Store Thumbnail Files
		public static async Task<string> StoreThumbnailImagesFile_Bytes(IFolder folder, byte[] imageBytes,string module)
		{
			string imagepath="";
			var getrandomnumber = GetRandomNumber(1, 999999);
			// The name is "ThumbnailPath_", then the module, the random number, "_", a 14-digit
			// day-month-year-hour-minute-second stamp and ".Jpg". For example, module "post" and
			// number 42 give ThumbnailPath_post42_ followed by the stamp. ReplaceExisting means
			// that the same module, number and second would overwrite the earlier file.
			IFile file = await folder.CreateFileAsync("ThumbnailPath_" + module+getrandomnumber.ToString()+"_" + System.DateTime.Now.ToString("ddMMyyyyHHmmss") + ".Jpg", CreationCollisionOption.ReplaceExisting);
			using (var fileHandler = await file.OpenAsync(FileAccess.ReadAndWrite))
			{
				try
				{
					var by = imageBytes;
					await fileHandler.WriteAsync(by, 0, by.Length);
				}
				catch (System.Exception ex)
				{
				}
				imagepath = file.Path.ToString();
			}
			return imagepath;
		} 

		/// <summary>
		/// Same naming and write steps as StoreThumbnailImagesFile_Bytes, but the image arrives as
		/// Base64 text.
		/// </summary>
		public static async Task<string> StoreThumbnailImagesFile_Basetobyte(IFolder folder, string base64Image, string module)
		{
			string imagepath = "";

			var getrandomnumber = GetRandomNumber(1, 999999);
			IFile file = await folder.CreateFileAsync("ThumbnailPath_" + module + getrandomnumber.ToString() + "_" + System.DateTime.Now.ToString("ddMMyyyyHHmmss") + ".Jpg", CreationCollisionOption.ReplaceExisting);
			using (var fileHandler = await file.OpenAsync(FileAccess.ReadAndWrite))
			{
				try
				{
					// The file already exists when this line runs. Invalid Base64 throws a
					// FormatException here, which is rethrown and leaves an empty file behind.
					var by = System.Convert.FromBase64String(base64Image);
					await fileHandler.WriteAsync(by, 0, by.Length);
				}
				catch (System.Exception ex)
				{
					throw;
				}

				imagepath = file.Path.ToString();
			}
			return imagepath;
		} 
		#endregion

		#region Store Audio Video
		public static async Task<string> StoreAudioVideoFile_Bytes(IFolder folder, byte[] fileBytes, string module, string Extension)
		{
			string imagepath = "";
			var getrandomnumber = GetRandomNumber(1, 999999);
			// The extension is appended as given, so the caller must include the dot, as in
			// ".mp4". These files also get the "ThumbnailPath_" prefix.
			IFile file = await folder.CreateFileAsync("ThumbnailPath_" + module + getrandomnumber.ToString() + "_" + System.DateTime.Now.ToString("ddMMyyyyHHmmss") + Extension, CreationCollisionOption.ReplaceExisting);
			using (var fileHandler = await file.OpenAsync(FileAccess.ReadAndWrite))
			{
				try
				{
					var by = fileBytes;
					await fileHandler.WriteAsync(by, 0, by.Length);
				}
				catch (System.Exception ex)
				{
				}
				imagepath = file.Path.ToString();
			}
			return imagepath;
		} 
		#endregion

		#region get Image path to bytes
		/// <summary>
		/// Resolves the path through PCLStorage and copies the whole stream into memory, so the
		/// result is the complete file contents.
		/// </summary>
		public async static Task<byte[]> GetImagePathFromFileSystemToBytes(string Path)
		{
			IFile file = await FileSystem.Current.GetFileFromPathAsync(Path);
			byte[] ImageTobytes = { };

			using (var fileHandler = await file.OpenAsync(FileAccess.ReadAndWrite))
			{
				using (var streamReader = new System.IO.MemoryStream())
				{
					fileHandler.CopyTo(streamReader);
					return streamReader.ToArray();
				}
			}
		} 
		#endregion

		#region Delete File      
		public static bool DeletFilePath(string filePath)
		{
			bool file = false;
			// This uses Android's Java.IO.File, so the method works only on Android.
			Java.IO.File dir = new Java.IO.File(filePath);
			// A missing path returns false without attempting a delete. True means the file
			// existed and Delete reported success.
			if (dir.Exists())
			{

				if (dir.Delete())
				{
					file = true;
				}

				else
				{
					file = false;
				}
			}
			return file;
		} 
		#endregion
	}
}
