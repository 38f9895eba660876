/*
 * Gathers the names used for analytics into two holders of const strings: Params holds the keys
 * that values are sent under, and Events holds the names of the events themselves. Callers refer
 * to a constant instead of retyping its text, but it is the string value, not the constant name,
 * that they pass on, and in several places the two differ. Because these are const, the compiler
 * copies each value into every place that uses it, so a changed value only reaches code rebuilt
 * against this one. Feature headings group the entries, and some headings appear more than once.
 */
namespace Core.Analytics
{
    /// <summary>
    /// Parameter keys, every one a lower-case snake_case string. Several are bare generic words
    /// such as "id", "name", "type", "time" and "count", so only the event sent with them tells
    /// what they measure.
    /// </summary>
    public class Params
    {
        // ====================================== 
        // =========== Plank ==================== 
        // ====================================== 
        public const string CHARACTED_ID = "characted_id";
        /// <summary>
        /// Renaming a constant changes nothing a receiver sees. Changing its string changes the key
        /// sent by every caller that uses it.
        /// </summary>
        public const string PLATFORMS = "platforms";
        public const string HELPER_USED = "helper_used";
        public const string BONUS_PRIZE_UNLOCKED = "bonus_prize_unlocked";
        public const string DISTANCE_TO_FAIL = "distance_to_fail";
        public const string SIZE_OF_FAIL = "size_of_fail";
        public const string TOTAL_ANIMALS = "total_animals";
        public const string ANIMALS_PICKED_UP = "animals_picked_up";
        public const string SCORE_MULTIPLIER_ENABLED = "score_multiplier_enabled";

        // ====================================== 
        // =========== Competition =============== 
        // ====================================== 
        public const string COMPETITION_ID = "competition_id";
        public const string TEAM_ID = "team_id";

        // ====================================== 
        // =========== Grid ===================== 
        // ====================================== 
        public const string SESSIONS = "sessions";
        /// <summary>
        /// The Grid keys count actions taken in a session. ROTATES_USED, further down under its own
        /// short Grid heading, belongs with them.
        /// </summary>
        public const string TENS_MADE = "tens_made";
        public const string UNDOS_USED = "undos_used";
        public const string SHUFFLES_USED = "shuffles_used";
        public const string BOMB_USED = "bomb_used";
        public const string COMBOS_DONE = "combos_done";
        public const string MULTILINE_DONE = "multiline_done";
        public const string CLEARS_DONE = "clears_done";

        // ====================================== 
        // =========== Plank ===================== 
        // ====================================== 
        public const string SCORE = "score";

        // ====================================== 
        // =========== Adventure ================= 
        // ====================================== 
        public const string LEVEL_ID = "level_id";
        public const string LEVEL_NUMBER = "level_number";
        public const string TIME_STARTED = "time_started";

        // ====================================== 
        // =========== UI ======================== 
        // ====================================== 
        public const string REASON = "reason";
        /// <summary>
        /// REASON, LOCATION and MESSAGE are free-form keys under the UI heading, and nothing in
        /// this class limits the values sent with them.
        /// </summary>
        public const string LOCATION = "location";
        public const string MESSAGE = "message";

        // ====================================== 
        // =========== Roll/Build =============== 
        // ====================================== 
        public const string DICE = "dice";
        public const string DICE_ID = "dice_id";

        // ====================================== 
        // =========== Appsflyer ================ 
        // ====================================== 
        public const string MULTIPLIER = "multiplier";
        /// <summary>
        /// These short commerce keys ("amount", "cost", "product_id") are different strings from
        /// the Drive group's "cost_value", "cost_code" and "product_code", so the two groups never
        /// share a key.
        /// </summary>
        public const string AMOUNT = "amount";
        public const string COUNT = "count";
        public const string PRODUCT_ID = "product_id";
        public const string COST = "cost";
        public const string CHOICE = "choice";
        public const string METHOD = "method";
        public const string COIN_AMOUNT = "coin_amount";
        public const string COIN_BONUS = "coin_bonus";

        // Grid
        public const string ROTATES_USED = "rotates_used";

        // Daily Spin
        public const string DAYS_REMAINING = "days_remaining";

        // ====================================== 
        // =========== Roll ====================== 
        // ====================================== 
        public const string ID = "id";
        /// <summary>
        /// ID, NAME and ENABLED under the Roll heading are the most generic keys here. Unlike
        /// LEVEL_ID or DICE_ID, they carry no prefix.
        /// </summary>
        public const string CAUSE = "cause";
        public const string ENABLED = "enabled";
        public const string NAME = "name";
        public const string STARS = "stars";
        public const string HIGH_STARS = "high_stars";

        // ====================================== 
        // =========== Daily Spin ================ 
        // ====================================== 
        public const string DAILY_SPIN_BONUS = "bonus";
        /// <summary>
        /// Both constants carry a DAILY_SPIN_ prefix that their strings drop, so the keys sent are
        /// just "bonus" and "day". DAYS_REMAINING, above under a separate Daily Spin heading, keeps
        /// its full name.
        /// </summary>
        public const string DAILY_SPIN_DAY = "day";

        // ====================================== 
        // =========== Drive ===================== 
        // ====================================== 
        public const string PRODUCT_CODE = "product_code";
        public const string PURCHASE_ID = "purchase_id";
        public const string IS_CASH_SPEND = "is_cash_spend";
        public const string COST_CODE = "cost_code";
        public const string COST_TYPE = "cost_type";
        public const string COST_VALUE = "cost_value";
        public const string COST_VALUE_USD = "cost_value_usd";
        /// <summary>
        /// PRODUCT_ID_NEW and PRODUCT_ID_OLD add a suffix to the plain "product_id" key, so all
        /// three can appear on one event without clashing.
        /// </summary>
        public const string PRODUCT_ID_NEW = "product_id_new";
        public const string PRODUCT_ID_OLD = "product_id_old";
        public const string EQUIP = "equip";
        /// <summary>
        /// The string drops the EQUIP_ prefix, so the key sent is "later_shown".
        /// </summary>
        public const string EQUIP_LATER_SHOWN = "later_shown";

        // ====================================== 
        // =========== Build ========================= 
        // ====================================== 
        public const string XP_LEVEL = "xp_level";
        public const string CAR_TYPE = "car_type";
        public const string XP_AWARDED = "xp_awarded";

        // ====================================== 
        // =========== Funnel ==================== 
        // ====================================== 
        public const string STATUS = "status";
        public const string NUM_LAPS = "num_laps";
        public const string LAST_LAP = "last_lap";
        public const string LAST_CHANCE_USED = "last_chance_used";
        public const string SKIP_LEVEL_USED = "skip_level_used";
        public const string HINT_USED = "hint_used";

        // ====================================== 
        // =========== JumpingFish =============== 
        // ====================================== 
        public const string NEXT_OPTION = "next_option";
        public const string SPEED = "speed";
        /// <summary>
        /// TIME, TIME_SPENT, CURRENT_TIME and TIME_STARTED (under Adventure) are four separate
        /// keys. Picking the wrong one files a value under a different name rather than failing.
        /// </summary>
        public const string TIME_SPENT = "time_spent";
        public const string TIME = "time";
        public const string CURRENT_TIME = "current_time";
        public const string TOTAL_BEATS = "total_beats";
        public const string LAST_BEAT = "last_beat";
        public const string BEAT_ID = "beat_id";
        public const string SEE_SOLUTION = "see_solution";
        public const string SLOW_DOWN = "slow_down";
        public const string HELPING_HAND = "helping_hand";
        public const string UNLOCK_OFFERED = "unlock_offered";

        // ====================================== 
        // =========== Form Wizard ===================
        // ====================================== 
        public const string TYPE = "type";

        public const string NO_CONSTENT_ALLOWED = "no_consent_allowed";

        // ====================================== 
        // =========== Maintenance ==================
        // ====================================== 
        public const string VERSION = "version";
    }

    /// <summary>
    /// Event names. Most are lower snake_case, but "adAttribution", "adAttributionAnonPlayer",
    /// "AdWatched", "gdpr_I_agree_ok_pressed" and "imageOverSizeLimit" use other casing. A receiver
    /// that compares names as exact text keeps each spelling apart.
    /// </summary>
    public class Events
    {
        // ====================================== 
        // =========== Ads ======================= 
        // ====================================== 
        public const string AD_INTERSTITIAL_DISPLAYED = "ad_interstitial_displayed";
        /// <summary>
        /// Interstitial outcomes (displayed, show failed, not loaded, closed, clicked) and rewarded
        /// outcomes (displayed, closed, rewarded, skipped, failed) each have their own name.
        /// </summary>
        public const string AD_INTERSTITIAL_SHOW_FAILED = "ad_interstitial_show_failed";
        public const string AD_INTERSTITIAL_NOT_LOADED = "ad_interstitial_not_loaded";
        public const string AD_REWARD_DISPLAYED = "ad_reward_displayed";

        public const string AD_INTERSTITIAL_CLOSED = "ad_interstitial_closed";
        public const string AD_INTERSTITIAL_CLICKED = "ad_interstitial_clicked";
        public const string AD_REWARD_CLOSED = "ad_reward_closed";
        public const string AD_REWARD_REWARDED = "ad_reward_rewarded";
        public const string AD_REWARD_SKIPPED = "ad_reward_skipped";
        public const string AD_REWARD_FAILED = "ad_reward_failed";

        public const string AD_BANNER_CLICKED = "ad_banner_clicked";
        public const string AD_VIDEO_CONTINUE = "ad_video_continue";


        // ====================================== 
        // =========== Shops ===================== 
        // ====================================== 
        public const string NO_ADS_PRESSED = "no_ads_pressed";

        // ====================================== 
        // =========== Appsflyer ================= 
        // ====================================== 
        public const string AD_ATTRIBUTION = "adAttribution";
        public const string AD_ATTRIBUTION_ANON_PLAYER = "adAttributionAnonPlayer";
        public const string AD_WATCHED = "AdWatched";

        // ====================================== 
        // =========== Onboarding ================ 
        // ====================================== 
        public const string TUTORIAL_PLAYED = "tutorial_played";

        // ====================================== 
        // =========== Plank ===================== 
        // ====================================== 
        public const string BONUS_PRIZE_COLLECTED = "bonus_prize_collected";

        // ======================================
        // =========== More Games ================
        // ======================================
        public const string XP_PRIZE_OFFERED = "xp_prize_offered";

        // ====================================== 
        // =========== Appsflyer ================= 
        // ====================================== 
        public const string APPSFLYER_PRODUCT_PURCHASED = "appsflyer_product_purchased";

        // ====================================== 
        // =========== Drive ===================== 
        // ====================================== 
        public const string PURHCASED_PRODUCT = "purchased_product";
        public const string EVRARIO_PURCHASE_SPEND = "evrario_purchase_spend";

        // ====================================== 
        // =========== Everyplay ================= 
        // ====================================== 
        public const string PLANK_GAME_OVER_STATS = "plank_game_over_stats";
        /// <summary>
        /// These constant names carry an extra prefix that their strings omit. The events sent are
        /// "replay_moment_clicked" and "replay_moment_shared", both distinct from the plain
        /// "moment_shared" further down.
        /// </summary>
        public const string EVERYPLAY_REPLAY_MOMENT_CLICKED = "replay_moment_clicked";
        public const string EVERYPLAY_MOMENT_SHARED = "replay_moment_shared";
        /// <summary>
        /// FORCE_UPGRADE_SHOWN sends "forced_upgrade_popup", a string that does not follow its
        /// constant name.
        /// </summary>
        public const string FORCE_UPGRADE_SHOWN = "forced_upgrade_popup";
        public const string PUSH_NOTIFICATIONS_ACCEPTED_IOS = "push_notifications_accepted_ios";
        public const string NEW_GAME_INSTALLATION = "new_game_installation";

        // ====================================== 
        // =========== Adventure ================= 
        // ====================================== 
        public const string GAME_OVER = "game_over";
        /// <summary>
        /// GAME_OVER has no adventure_ prefix, unlike the other navigation events in this group.
        /// </summary>
        public const string ADVENTURE_RETRY = "adventure_retry";
        public const string ADVENTURE_HOME = "adventure_home";
        public const string ADVENTURE_NEXT = "adventure_next";
        public const string LEVEL_SKIPPED = "level_skipped";
        public const string ADVENTURE_PRESSED = "adventure_pressed";

        // ====================================== 
        // =========== Facebook ================== 
        // ====================================== 
        public const string FACEBOOK_LOGIN_SUCCESS = "facebook_login_success";
        public const string FACEBOOK_LOGIN_FAIL = "facebook_login_fail";

        // ====================================== 
        // =========== Ellavio ==================== 
        // ====================================== 
        public const string MOMENT_SHARED = "moment_shared";
        /// <summary>
        /// AMBIENT_VIDEO_CLICK sends "ambient_video_clicked" and BANNER_ADD_CLICK sends a prefixed
        /// banner name. When tracing one of these in reports, search by its string rather than its
        /// constant name.
        /// </summary>
        public const string AMBIENT_VIDEO_CLICK = "ambient_video_clicked";
        public const string BANNER_ADD_CLICK = "ellavio_banner_clicked";
        public const string ELLAVIO_INTERSITIAL_DISPLAYED = "ellavio_intersitial_displayed";
        public const string ELLAVIO_INTERSITIAL_CLICKED = "ellavio_intersitial_clicked";
        public const string ELLAVIO_INTERSITIAL_CLOSED = "ellavio_intersitial_closed";

        // ====================================== 
        // =========== App Rateus ============== 
        // ====================================== 
        public const string NATIVE_RATEAPP_SHOW = "native_rateapp_show";
        public const string RATE_US_PRESSED = "rate_us_pressed";

        // ====================================== 
        // =========== Competition ==============
        // ====================================== 
        public const string COMPETITION_ACKNOWLEDGED = "competition_acknowledged";
        /// <summary>
        /// Each competition step has its own name: acknowledged, team picked, stats pressed, prize
        /// claimed and personal goal achieved. Params.COMPETITION_ID and Params.TEAM_ID are the
        /// keys filed under the same Competition heading.
        /// </summary>
        public const string COMPETITION_PICKED_TEAM = "competition_picked_team";
        public const string COMPETITION_STATS_PRESSED = "competition_stats_pressed";
        public const string COMPETITION_PRIZE_CLAIMED = "competition_prize_claimed";
        public const string COMPETITION_PERSONAL_GOAL_ACHIEVED = "competition_personal_goal_achieved";

        // ======================================
        // =========== Double XP ================
        // ======================================
        public const string DOUBLE_XP_DISPLAYED = "double_xp_displayed";
        public const string DOUBLE_XP_ACCEPTED = "double_xp_accepted";

        // ======================================
        // =========== Prize ================
        // ======================================
        public const string PRIZE_AWARDED = "prize_awarded";
        public const string PRIZE_REROLL = "prize_reroll";

        // ====================================== 
        // =========== Cosmetics ===============
        // ====================================== 
        public const string COSMETICS_PRESSED = "cosmetics_pressed";
        public const string COSMETICS_CHANGED = "costmetics_changed";

        // ====================================== 
        // =========== Monetisation ============== 
        // ====================================== 
        public const string SPECIAL_OFFER_POPUP = "special_offer_popup";

        // ====================================== 
        // =========== Settings ================== 
        // ====================================== 
        public const string EMAIL_FEEDBACK_CLICKED = "email_feedback_clicked";
        /// <summary>
        /// SettingsWidget sends "email_feedback_clicked", "twitter_clicked" and "facebook_clicked"
        /// as literal strings that match these constants. A change to one of these values has to be
        /// made at those call sites too, or the two will send different names.
        /// </summary>
        public const string FACEBOOK_CLICKED = "facebook_clicked";
        public const string TWITTER_CLICKED = "twitter_clicked";
        public const string SOUND_TOGGLED = "sound_toggled";
        public const string HAPTIC_TOGGLED = "haptic_toggled";

        // ====================================== 
        // =========== UI ======================== 
        // ====================================== 
        public const string SESSION_LENGTH = "session_length";
        /// <summary>
        /// UI_SCREEN and UI_BUTTON send "uiscreen" and "uiselect", joined words without underscores
        /// that do not match the constant names.
        /// </summary>
        public const string UI_SCREEN = "uiscreen";
        public const string UI_BUTTON = "uiselect";

        // ====================================== 
        // =========== GDPR ======================
        // ====================================== 
        public const string GDPR_POPUP_SHOWN = "gdpr_popup_shown";
        /// <summary>
        /// Gives one name per step of the consent popup: shown, link pressed, declined and agreed.
        /// </summary>
        public const string GDPR_LINK_PRESSED = "gdpr_link_pressed";
        public const string GDPR_NO_THANKS_PRESSED = "gdpr_no_thanks_pressed";
        public const string GDPR_I_AGREE_OK_PRESSED = "gdpr_I_agree_ok_pressed";

        // ====================================== 
        // =========== User Acquisition ========== 
        // ====================================== 
        public const string IMAGE_OVER_SIZE_LIMIT = "imageOverSizeLimit";
    }

}
