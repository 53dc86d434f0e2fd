namespace BomCalculator.Data
{
    /// <summary>
    /// A component as its image is saved: the path of the component's image file.
    /// </summary>
    public class ComponentDTO
    {
        private string _imageLocalPath;

        public string ImageLocalPath
        {
            get { return _imageLocalPath; }
            set { _imageLocalPath = value; }
        }
    }
}
