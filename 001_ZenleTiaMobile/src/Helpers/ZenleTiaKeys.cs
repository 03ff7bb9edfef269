/*
 * String constants that the app refers to by name: base addresses for the API, its host and the
 * asset host, client credentials for the external sign-in providers, resource path segments, and
 * key names for session and tutorial values.
 */
namespace ZenleTia.Mobile.Helpers
{
    public static class ZenleTiaKeys
    {
        /// <summary>
        /// API root that includes its version path; UrlHost is the bare host.
        /// </summary>
        public const string UrlService = "https://api.service.example/v1.0";
        public const string UrlHost = "https://api.service.example";
        public const string UrlHostAssets = "https://service.example/";

        public const string FacebookClientId = "YOUR_FACEBOOK_CLIENT_ID";

        public const string TwitterConsumerKey = "YOUR_TWITTER_CONSUMER_KEY";
        public const string TwitterConsumerSecret = "YOUR_TWITTER_CONSUMER_SECRET";

        public const string GoogleKey = "YOUR_GOOGLE_CLIENT_ID";

        public const string KeyrockClientId = "YOUR_KEYROCK_CLIENT_ID";
        public const string KeyrockClientSecret = "YOUR_KEYROCK_CLIENT_SECRET";

        /// <summary>
        /// The segments hold no slashes, so code that joins them to a base address must add the
        /// separators.
        /// </summary>
        public const string AuthSegment = "auth";
        public const string PieceSegment = "pieces";
        public const string ImageSegment = "images";
        public const string IndividualSegment = "individuals";
        public const string ExpoSegment = "expos";
        public const string RecentSegment = "recent";
        public const string VenueSegment = "venues";
        public const string DrawerSegment = "drawers";
        public const string UserSegment = "users";

        /// <summary>
        /// Code that stores a value and later reads it back must use the same key constant both
        /// times.
        /// </summary>
        public const string AuthenticationKey = "authenticationKey";
        public const string TokenExpirationKey = "tokenExpiration";
        public const string UserIdentity = "userIdentity";
        public const string HasReadTutorial = "hasReadTutorial";
    }
}
