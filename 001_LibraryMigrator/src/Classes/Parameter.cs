/*
 * Name, value and visibility of one component parameter; Clone returns a new Parameter with the
 * same three values, so editing the copy leaves the source unchanged.
 */
namespace LibraryMigrator.Classes
{
    public class Parameter : System.ICloneable
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public bool IsVisible { get; set; }

        public object Clone()
        {
            return new Parameter
            {
                Name = this.Name,
                Value = this.Value,
                IsVisible = this.IsVisible
            };
        }
    }
}
