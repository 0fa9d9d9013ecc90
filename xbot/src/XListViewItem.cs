/*
 * Extends a WinForms ListViewItem so that each row can carry a set of character values as strings
 * alongside its displayed text. Every constructor calls init, which sets all seventeen backing
 * fields to the empty string, so the getters return "" rather than null until a setter runs. The
 * properties are plain pass-throughs with no parsing or validation, so numeric-looking values such
 * as level, ping or gold stay text and callers must convert them. Nothing here copies these values
 * into the item's subitems, so they do not appear in the list by themselves.
 */
using System.Windows.Forms;

namespace xbot
{
    public class XListViewItem : ListViewItem
    {
        /// <summary>
        /// A setter accepts null, which replaces the empty default, so a reader cannot assume a
        /// non-null value once any caller has assigned one.
        /// </summary>
        public string Strength
        {
            get { return m_strStrength; }
            set { m_strStrength = value; }
        }

        public string Magic
        {
            get { return m_strMagic; }
            set { m_strMagic = value; }
        }

        public string Dexterity
        {
            get { return m_strDexterity; }
            set { m_strDexterity = value; }
        }

        public string Vitality
        {
            get { return m_strVitality; }
            set { m_strVitality = value; }
        }

        public string Gold
        {
            get { return m_strGold; }
            set { m_strGold = value; }
        }

        public string Dots
        {
            get { return m_strDots; }
            set { m_strDots = value; }
        }

        /// <summary>
        /// StatString is kept separately from the individual stat properties; setting one does not
        /// update the others.
        /// </summary>
        public string StatString
        {
            get { return m_strStatString; }
            set { m_strStatString = value; }
        }

        public string CharacterTitle
        {
            get { return m_strCharacterTitle; }
            set { m_strCharacterTitle = value; }
        }

        public string CharacterName
        {
            get { return m_strCharacterName; }
            set { m_strCharacterName = value; }
        }

        public string CharacterLevel
        {
            get { return m_strCharacterLevel; }
            set { m_strCharacterLevel = value; }
        }

        public string CharacterMode
        {
            get { return m_strCharacterMode; }
            set { m_strCharacterMode = value; }
        }

        public string CharacterType
        {
            get { return m_strCharacterType; }
            set { m_strCharacterType = value; }
        }

        public string Realm
        {
            get { return m_strRealm; }
            set { m_strRealm = value; }
        }

        public string Ping
        {
            get { return m_strPing; }
            set { m_strPing = value;  }
        }

        public string Wins
        {
            get { return m_strWins; }
            set { m_strWins = value;  }
        }

        public string BestRace
        {
            get { return m_strBestRace; }
            set { m_strBestRace = value;  }
        }

        public string IconTier
        {
            get { return m_strIconTier; }
            set { m_strIconTier = value;  }
        }
 
        /// <summary>
        /// Backing fields for the properties above; init must list every one of them so that none
        /// starts out as null.
        /// </summary>
        private string m_strStatString;
        private string m_strCharacterTitle;
        private string m_strCharacterName;
        private string m_strCharacterLevel;
        private string m_strCharacterMode;
        private string m_strCharacterType;
        private string m_strRealm;
        private string m_strPing;
        private string m_strWins;
        private string m_strBestRace;
        private string m_strIconTier;
        private string m_strStrength;
        private string m_strMagic;
        private string m_strDexterity;
        private string m_strVitality;
        private string m_strGold;
        private string m_strDots;

	#region Constructors
        /// <summary>
        /// Initializes a new instance of the ListViewItem class.
        /// </summary>
        public XListViewItem()
            : base()
        {
            // init runs after the base constructor has finished, so it only resets the extra
            // fields and leaves the base item's own state as the base set it.
            init();
        }

        /// <summary>
        /// Initializes a new instance of the ListViewItem class with the specified text.
        /// </summary>
        /// <param name="itemtext">The text of the item.
        /// </param>
        public XListViewItem(string itemtext)
            : base(itemtext)
        {
            // itemtext becomes only the base item's Text; CharacterName and the other extra fields
            // still start empty.
            init();
        }

        /// <summary>
        /// Initializes a new instance of the ListViewItem class with the specified text and image
        /// </summary>
        /// <param name="itemtext">The text of the item.</param>
        /// <param name="imageindex">The index to the picture displayed for the item.</param>
        public XListViewItem(string itemtext, int imageindex)
            : base(itemtext, imageindex)
        {
            // imageindex is passed to the base class only; IconTier is not derived from it and
            // starts as "".
            init();
        }
        /// <summary>
        /// Resets all seventeen backing fields to "" and is called from each constructor; a field
        /// added to the class without a matching line here would start as null.
        /// </summary>
        private void init()
        {
            m_strStatString = "";
            m_strCharacterTitle = "";
            m_strCharacterName = "";
            m_strCharacterLevel = "";
            m_strCharacterMode = "";
            m_strCharacterType = "";
            m_strRealm = "";
            m_strPing = "";
            m_strWins = "";
            m_strBestRace = "";
            m_strIconTier = "";
            m_strStrength = "";
            m_strMagic = "";
            m_strDexterity = "";
            m_strVitality = "";
            m_strGold = "";
            m_strDots = "";
        }
        #endregion

    }

}
