using System.Xml;

namespace ZENLARIX.LandXml
{
    /// <summary>
    /// Class XmlProject is the main project block into which all the land
    /// xml data is placed as children. The project block can have a name and
    /// a description.
    /// </summary>
    public sealed class XmlProject : XmlElement
    {
        #region Methods

        #region U-T-Ors

        public const string ProjectTag = "Project";
        public const string NameAttr = "name";
        public const string DescAttr = "desc";

        #endregion

        #region Overriden methods

        public override string Tag
        {
            get { return ProjectTag; }
        }

        #endregion

        #endregion
        #region Properties

        private string _Name;
        private string _Desc;

        public string Name
        {
            get { return _Name;}
            set { _Name = value; }
        }

        public string Desc
        {
            get { return _Desc; }
            set { _Desc = value; }
        }

        #endregion

        #region Constructors

        public XmlProject() : base() { }

        public XmlProject(XmlReader oNode) : this() 
        {
            Read(oNode);
        }

        public XmlProject(XmlProject other) : base(other)
        {
            if (other.Name != null) _Name = (string)other.Name.Clone();
            if (other.Desc != null) _Desc = (string)other.Desc.Clone();
        }

        #endregion

        #region Methods

        public override object Clone()
        {
            return new XmlProject(this);
        }

        /// <summary>
        /// A missing name or desc attribute leaves any existing value in place instead of clearing
        /// it.
        /// </summary>
        public override void Read(XmlReader oNode)
        {
            string name;

            // Read in the parent element.
            base.Read(oNode);

            // Check if there are any attributes. If we have them return the
            // Name and Desc values.
            if (oNode.HasAttributes)
            {
                name = oNode.GetAttribute(XmlProject.NameAttr);
                if (name != null) _Name = name;

                name = oNode.GetAttribute(XmlProject.DescAttr);
                if (name != null) _Desc = name;
            }
        }

        #endregion
    }
}
