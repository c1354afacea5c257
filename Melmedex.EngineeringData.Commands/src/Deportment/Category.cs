/*
 * Category is a named node in a tree of property groups. Each node owns a list of
 * ToolboxMaterialProperty items, a list of target strings and its child categories, so a hierarchy
 * is built by adding to SubCategories. Properties and SubCategories have no setter and hand out
 * the live lists, so callers change them in place.
 */
using System.Collections.Generic;


namespace Melmedex.EngineeringData.Commands.Deportment
{
    public class Category
    {
        public const string EntityType = "DeportmentCategory";

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public List<string> Target
        {
            get
            {
                return _target;
            }
            set
            {
                _target = value;
            }
        }

        private string _name = string.Empty;
        private List<string> _target = new List<string>();

        private List<ToolboxMaterialProperty> _properties = new List<ToolboxMaterialProperty>();
        private List<Category> _subCategories = new List<Category>();

        /// <summary>
        /// The name is stored as given, so a null argument replaces the empty-string default.
        /// </summary>
        public Category(string name)
        {
            _name = name;
        }

        public List<ToolboxMaterialProperty> Properties
        {
            get
            {
                return _properties;
            }
        }

        public List<Category> SubCategories
        {
            get
            {
                return _subCategories;
            }
        }

    }

}
