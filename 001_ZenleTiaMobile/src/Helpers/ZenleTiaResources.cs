/*
 * Central store of image file names, icon glyph characters and user-facing text. Most text fields
 * are looked up through the Vernacular catalog once, when the type is initialized, so each keeps
 * the text for the language active then and does not change later. The plural helpers choose
 * singular or plural wording from a count. Two of them take the count as text and fall back to the
 * plural form when it cannot be parsed.
 */
using Vernacular;

namespace ZenleTia.Mobile.Helpers
{
	public static class ZenleTiaResources 
	{
		/// <summary>
		/// These hold file names only, with no folder; the code that loads them decides where they
		/// are found.
		/// </summary>
		public const string MENU_ICON = "ic_drawer_light.png";
		public const string ZENLETIA_ICON_HOME = "zenletia_icon_32x32.png";
		public const string ZENLETIA_ICON_HOME_IOS = "logo.png";
		public const string FACEBOOK_ICON_HOME = "facebook.png";
		public const string TWITTER_ICON_HOME = "twitter.png";
		public const string KEYROCK_ICON_HOME = "keyrock.png";
		public const string GOOGLE_ICON_HOME = "google.png";

        /// <summary>
        /// Each icon constant is a single character from the Unicode private use area, so what it
        /// draws depends entirely on the font of the element showing it; a font without that code
        /// point shows a blank or placeholder box.
        /// </summary>
        public const string ICON_HEART_OFF = "\uE143";
        public const string ICON_HEART_ON = "\uE005";

        public const string ICON_CHEVRON = "\uE080";

        public const string ICON_COLLAPSE = "\uE158";

        public const string ICON_EYE_OPEN = "\uE105";

        public const string ICON_TH = "\uE011";

	    public const string ICON_STATS = "\uE185";

        public const string ICON_DRAWER = "\uE67E";

        public const string ICON_FILE = "\uE67F";

        public const string ICON_GRAB = "\uE6B9";

        public const string ICON_ITEM_UNDEFINED = "\uE6D7";

		/// <summary>
		/// Unlike the const names above, this is a mutable static that any code can replace at run
		/// time, and it is not passed through the catalog.
		/// </summary>
		public static string AppTitle = "Tan-Tán";

		/// <summary>
		/// Picks the singular or plural pattern for value, then fills {0} with the same value; with
		/// the English text, 1 gives "1 piece" and 3 gives "3 pieces".
		/// </summary>
		public static string GetPiecesPlural(int value)
        {
            return Vernacular.Catalog.Format(Vernacular.Catalog.GetPluralString("{0} piece", "{0} pieces", value), value);
        }
        /// <summary>
        /// Returns the chosen pattern with {0} still in it, so the caller must insert the number;
        /// for example, 3 gives "{0} pieces".
        /// </summary>
        public static string GetPiecesPluralRaw(int value)
        {
            return Vernacular.Catalog.GetPluralString("{0} piece", "{0} pieces", value);
        }
        /// <summary>
        /// Unlike the pieces and artists helpers, this passes an explicit null as a fourth
        /// argument; the result is still the count formatted into the chosen pattern.
        /// </summary>
        public static string GetExposPlural(int value)
        {
            return Vernacular.Catalog.Format(Vernacular.Catalog.GetPluralString ("{0} expo", "{0} expos", value, null), value);
        }

        public static string GetArtistsPlural(int value)
        {
            // Calls Catalog through the using directive rather than fully qualified, in the same
            // shape as GetPiecesPlural; for example, 2 gives "2 artists".
            return Catalog.Format(Catalog.GetPluralString("{0} artist", "{0} artists", value), value);
        }

        /// <summary>
        /// Returns only the word "view" or "views", never the number.
        /// </summary>
        public static string GetViewsPlural (string value)
        {
            int valueNum = 0;
            try
            {
                // int.Parse throws on null, non-numeric text or values outside the int range; for
                // example, "1" gives "view" and "12" gives "views".
                valueNum = int.Parse(value);
                return Vernacular.Catalog.GetPluralString ("view", "views", valueNum, null);
            }
            catch
            {
                // Any parse failure falls back to a count of 2 so the plural word is used; for
                // example, "1.2k" gives "views".
                return Vernacular.Catalog.GetPluralString ("view", "views", 2, null);
            }
        }

        /// <summary>
        /// Uses the same parse-then-fallback logic as GetViewsPlural; for example, "1" gives
        /// "favorite", while null or "n/a" gives "favorites".
        /// </summary>
        public static string GetFavoritesPlural(string value)
        {
            int valueNum = 0;
            try
            {
                valueNum = int.Parse(value);
                return Vernacular.Catalog.GetPluralString("favorite", "favorites", valueNum, null);
            }
            catch
            {
                return Vernacular.Catalog.GetPluralString("favorite", "favorites", 2, null);
            }
        }			

		/// <summary>
		/// These four are readonly and skip the catalog, so they stay as written whatever the
		/// language; the fields below are not readonly and are translated once.
		/// </summary>
		public static readonly string SigningIn = "Signing In";
        public static readonly string CreatingDrawer = "Creating drawer";
        public static readonly string Uploading = "Uploading ...";
        public static readonly string AddNote = "Add a note";

		/// <summary>
		/// Each lookup runs once during type initialization; the second argument is descriptive
		/// context passed with the message, and the returned text comes from the first.
		/// </summary>
		public static string DashboardText = Catalog.GetString ("Dashboard", "Dashboard title");
        public static string SignInText = Catalog.GetString ("Sign in", "Login button in home screen");
        public static string UsernameText = Catalog.GetString ("username", "Placeholder text for username field in login form");
        public static string PasswordText = Catalog.GetString ("password", "Placeholder text for password field in login form");
        public static string OrSignInAlternativeText = Catalog.GetString ("or sign in using", "Message shown before other options for loggin in");
        public static string NewToTheAppMsg = Catalog.GetString ("New to the App? Give us an email & password and we'll sign you up!", "Message explaingin how to register for the first time");
        public static string Menu = Catalog.GetString ("Menu", "Menu label on side drawer");
        public static string NotReady = Catalog.GetString ("not ready", "Message shown before the use as anonymous button");
        public static string Tour = Catalog.GetString ("tour", "Take the app's tour");
        public static string Or = Catalog.GetString ("or", "Self explanatory");
        public static string UseAsAnonymous = Catalog.GetString ("use as anonymous", "Button for using the app without registering");
        public static string HomeCollectionButton = Catalog.GetString("go to collection", "Text for the button that will take you to the collection");
        public static string HomeGoRead = Catalog.GetString("Go ahead, go read some Tan-Tags", "Message for when the collection is empty");
		public static string HomeRecentlyRead = Catalog.GetString("Recently", "Home page message for the recently read tags");
        public static string HomeEmptyCollection = Catalog.GetString("There are no pieces in your collection (yet)", "Message shown when there are no read tags");
        public static string Recent = Catalog.GetString ("Recent", "Tab label for recent");
        public static string Artists = Catalog.GetString ("Artists", "Tab label for Artists list");
        public static string Expos = Catalog.GetString ("Expos", "Tab label for Expo list");

        public static string Collection = Catalog.GetString ("Collection", "Menu option");
        public static string Log = Catalog.GetString ("Log", "Menu option, a list of all the recent elements");
        public static string Favorites = Catalog.GetString ("Favorites", "Menu option");

        public static string PieceDetails = Catalog.GetString ("Details", "Tab label");
        public static string AboutArtist = Catalog.GetString ("About artist", "Tab label");
        public static string InExpo = Catalog.GetString ("In expo", "Tab label");
        public static string About = Catalog.GetString ("About", "Tab label");

        public static string AddNoteTitle = Catalog.GetString ("Add note", "Add note page title");
        public static string Save = Catalog.GetString ("Save", "Save label");

        public static string LoginCanNotBeBlank = Catalog.GetString ("Login can not be blank", "Validation message");

        public static string Description = Catalog.GetString ("Description", "Tab label");
        public static string Artist = Catalog.GetString ("Artist", "Tab label for artist tabbed page");
        public static string Expo = Catalog.GetString ("Expo", "Tab label for expo tabbed page");
     	public static string Pieces = Catalog.GetString ("Pieces", "Tab label");



        //art expo urls errors
        public static string ExpoDoesNoExistInZenleTia = Catalog.GetString ("Expo does not exist in Tan-Tán", "Error message for inexistent expo");
        public static string Whoops = Catalog.GetString ("Whoops! Nothing to do here. Tan-Tán is ashamed", "System error message");
        public static string TanTagNotFound = Catalog.GetString ("Tan-Tag not found", "Error message for inexistent tag");
        public static string AlsoSeenAt = Catalog.GetString ("Also seen at", "Seen in list header");
        public static string PartOf = Catalog.GetString ("part of", "Part of <exponame> label");
        public static string RelatedMedia = Catalog.GetString ("Related media", "List header");
        public static string RelatedPieces = Catalog.GetString ("Related pieces", "List header");
        public static string AlsoByArtist = Catalog.GetString ("Also by artist", "List header");
        public static string Timeline = Catalog.GetString ("Timeline", "List header for element timeline");
        public static string RelatedArtists = Catalog.GetString ("Related artists", "List header");
        public static string LoginError = Catalog.GetString ("Something is not right", "Login error");

        //menu
        public static string Home = Catalog.GetString ("Home", "Menu item");
        public static string Venues = Catalog.GetString ("Venues", "Menu item");
        public static string ExpoModeIs = Catalog.GetString ("Expo mode is", "Label for expo mode status");
        public static string Settings = Catalog.GetString ("Settings", "Menu item");
        public static string SignOut = Catalog.GetString ("Sign out", "Menu item");
        public static string On = Catalog.GetString("On");
        public static string Off = Catalog.GetString("Off");

        public static string Venue = Catalog.GetString("Venue");

        public static string Items = Catalog.GetString("Items");
        public static string Notes = Catalog.GetString("Notes");
        public static string Add = Catalog.GetString("Add");
        public static string AddOptions = Catalog.GetString("Add...");
        public static string Cancel = Catalog.GetString("Cancel");
        public static string TakePhoto = Catalog.GetString("Take photo");
        public static string AddItem = Catalog.GetString("Add item");
        public static string NoCamera = Catalog.GetString("No camera");
        public static string NoCameraAvailable = Catalog.GetString(":( No camera avaialble.");
        public static string Ok = Catalog.GetString("Ok");
        public static string ErrorLocation = Catalog.GetString("Couldn't load location.");

        /// <summary>
        /// Uses the key "ExpoModeIs", a separate catalog entry from the one behind ExpoModeIs, so
        /// the two can be translated differently.
        /// </summary>
        public static string ExpoModeIsMenu = Catalog.GetString ("ExpoModeIs");
    }
}
