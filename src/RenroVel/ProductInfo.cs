/*
 * Holds one product's values in a single object: an int id, English and Farsi names, level,
 * checksum, key, dongle flag and product id. The constructor copies each argument to the property
 * of the same name. Every setter is private, so the values stay fixed once the object is built.
 */
namespace RenroVel
{
    public class ProductInfo
    {
        public ProductInfo(int xInt, string EngName, int Level, string FaName, string Checksum, string Key, bool UseDongle, int Product_)
        {
            this.xInt = xInt;
            this.EngName = EngName;
            this.Level = Level;
            this.FaName = FaName;
            this.Checksum = Checksum;
            this.Key = Key;
            this.UseDongle = UseDongle;
            this.Product_ = Product_;
        }
        public int xInt { get; private set; }
        public string EngName { get; private set; }
        public int Level { get; private set; }
        public string FaName { get; private set; }
        public string Checksum { get; private set; }
        public string Key { get; private set; }
        public bool UseDongle { get; private set; }
        public int Product_ { get; private set; }
    }
}
