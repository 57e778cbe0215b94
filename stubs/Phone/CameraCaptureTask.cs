// Stand-in for the phone's camera (Microsoft.Phone.Tasks). There is no camera here: Show "takes"
// the picture file named by the environment variable CAMERA_PHOTO, or the placeholder photo that
// ships beside this assembly, and reports it as the photo taken.
using System;
using System.IO;

namespace Microsoft.Phone.Tasks
{
    public enum TaskResult { None, OK, Cancel }

    public class PhotoResult : EventArgs
    {
        public TaskResult TaskResult { get; set; }
        public Stream ChosenPhoto { get; set; }
    }

    public class CameraCaptureTask
    {
        public event EventHandler<PhotoResult> Completed;

        public void Show()
        {
            string path = Environment.GetEnvironmentVariable("CAMERA_PHOTO");
            if (string.IsNullOrEmpty(path))
                path = Path.Combine(AppContext.BaseDirectory, "PlaceholderPhoto.png");

            PhotoResult result = new PhotoResult();
            try
            {
                result.ChosenPhoto = File.OpenRead(path);
                result.TaskResult = TaskResult.OK;
            }
            catch (Exception)
            {
                result.TaskResult = TaskResult.Cancel;
            }

            if (Completed != null)
                Completed(this, result);
            if (result.ChosenPhoto != null)
                result.ChosenPhoto.Dispose();
        }
    }
}
