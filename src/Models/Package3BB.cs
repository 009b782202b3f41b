/*
 * Holds one package offer with name, price, target, image, description and type text, plus an
 * image-source flag.
 */
namespace CyviMex.Models
{
    class Package3BB
    {
        public string pName { get; set; }
        public string price { get; set; }
        public string target { get; set; }
        public string img { get; set; }
        public string desc { get; set; }
        public string vsType { get; set; }
        public int imgType { get; set; } //1 Host 0 asset
        /// <summary>
        /// Returns img unchanged when it has text. Both empty and null give null, so callers only
        /// need to test for null.
        /// </summary>
        public string ImageURL
        {
            get
            {
                if (img != "" && img != null)
                {
                    return img;
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
