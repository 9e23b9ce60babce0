namespace BO.Global
{
    /// <summary>
    /// Addresses the lobby and the config popup open.
    /// </summary>
    public class URLs
    {
        public const string FACEBOOK = "https://www.facebook.com/";
        public const string RATE_AND = "https://play.google.com/store/apps/details?id=com.game.house";
        public const string MORE_GAME_AND = "https://play.google.com/store/search?q=puzzle";
    }
}
