/*
 * Holds the clip names that code passes to SoundMgr; each popup Touch handler shown plays SFX_BTN0
 * once it accepts a tap.
 */
namespace BO.Global
{
    /// <summary>
    /// Clip names under SoundMgr's Sound/BGM/ and Sound/SFX/ folders.
    /// </summary>
    public class SOUND
    {
        /// <summary>
        /// Background tracks: one named for the lobby and one for each of the three games.
        /// </summary>
        public const string BGM_LOBBY = "bgm_lobby";
        public const string BGM_GAME1 = "bgm_game1";
        public const string BGM_GAME2 = "bgm_game2";
        public const string BGM_GAME3 = "bgm_game3";

        /// <summary>
        /// Effect clips for buttons, coins, moves and level results.
        /// </summary>
        public const string SFX_BTN0 = "sfx_btn0";
        public const string SFX_COIN = "sfx_coin";
        public const string SFX_MOVE = "sfx_move";
        public const string SFX_ADD = "sfx_add";
        public const string SFX_WARP = "sfx_warp";
        public const string SFX_TRAP = "sfx_trap";
        public const string SFX_OVER = "sfx_over";
        public const string SFX_CLEAR = "sfx_clear";
    }
}
