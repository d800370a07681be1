namespace Autodesk.BIT.Common.DataModel.V1.Model
{
    //NOTE: Used for serializing a project image
    public class ProjectImage
    {
        /// <summary>
        /// Neither value is checked; either may be null.
        /// </summary>
        public ProjectImage(string id, string imageUrl)
        {
            Id = id;
            ImageUrl = imageUrl;
        }

        public  string Id { get; }

        public  string ImageUrl { get; }
    }
}
