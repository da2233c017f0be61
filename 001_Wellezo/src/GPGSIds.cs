/// <summary>
/// Holds compile-time string constants naming achievements, one per field, where each value is the
/// field name upper-cased with the "achievement_" prefix turned into "ACHIEVEMENT_ID_", e.g.
/// achievement_rock_solid holds "ACHIEVEMENT_ID_ROCK_SOLID". Because the fields are const, callers
/// embed these strings at compile time, so changing a value requires rebuilding every assembly that
/// uses it. The class is static, so it cannot be instantiated and only groups these names.
/// </summary>
public static class GPGSIds
{
	public const string achievement_boars_galore = "ACHIEVEMENT_ID_BOARS_GALORE";
	public const string achievement_verily_vibrant = "ACHIEVEMENT_ID_VERILY_VIBRANT";
	public const string achievement_rolling_in_stones = "ACHIEVEMENT_ID_ROLLING_IN_STONES";
	public const string achievement_seafaring_sales = "ACHIEVEMENT_ID_SEAFARING_SALES";
	public const string achievement_crazed_crystal_collector = "ACHIEVEMENT_ID_CRAZED_CRYSTAL_COLLECTOR";
	public const string achievement_a_seal_of_approval = "ACHIEVEMENT_ID_A_SEAL_OF_APPROVAL";
	public const string achievement_fowl_play = "ACHIEVEMENT_ID_FOWL_PLAY";
	public const string achievement_dolphin_trainer_master = "ACHIEVEMENT_ID_DOLPHIN_TRAINER_MASTER";
	public const string achievement_365_daily_supreme = "ACHIEVEMENT_ID_365_DAILY_SUPREME";
	public const string achievement_the_poet_of_poultry = "ACHIEVEMENT_ID_THE_POET_OF_POULTRY";
	public const string achievement_60_daily_fanatic = "ACHIEVEMENT_ID_60_DAILY_FANATIC";
	public const string achievement_delivery_on_board = "ACHIEVEMENT_ID_DELIVERY_ON_BOARD";
	public const string achievement_tropical_adorner = "ACHIEVEMENT_ID_TROPICAL_ADORNER";
	public const string achievement_strapped_for_sales = "ACHIEVEMENT_ID_STRAPPED_FOR_SALES";
	public const string achievement_trader_in_training = "ACHIEVEMENT_ID_TRADER_IN_TRAINING";
	public const string achievement_diving_for_dollars = "ACHIEVEMENT_ID_DIVING_FOR_DOLLARS";
	public const string achievement_resort_rating_5_week_challenge = "ACHIEVEMENT_ID_RESORT_RATING_5_WEEK_CHALLENGE";
	public const string achievement_go_streak_lightning = "ACHIEVEMENT_ID_GO_STREAK_LIGHTNING";
	public const string achievement_rockhound_supreme = "ACHIEVEMENT_ID_ROCKHOUND_SUPREME";
	public const string achievement_colored_pink = "ACHIEVEMENT_ID_COLORED_PINK";
	public const string achievement_luxury_resort = "ACHIEVEMENT_ID_LUXURY_RESORT";
	public const string achievement_giving_guests = "ACHIEVEMENT_ID_GIVING_GUESTS";
	public const string achievement_amazingly_assistance = "ACHIEVEMENT_ID_AMAZINGLY_ASSISTANCE";
	public const string achievement_sea_lion_lover = "ACHIEVEMENT_ID_SEA_LION_LOVER";
	public const string achievement_island_decorator = "ACHIEVEMENT_ID_ISLAND_DECORATOR";
	public const string achievement_continuously_critterin = "ACHIEVEMENT_ID_CONTINUOUSLY_CRITTERIN";
	public const string achievement_truly_thoughtful = "ACHIEVEMENT_ID_TRULY_THOUGHTFUL";
	public const string achievement_180_daily_master = "ACHIEVEMENT_ID_180_DAILY_MASTER";
	public const string achievement_picture_perfector = "ACHIEVEMENT_ID_PICTURE_PERFECTOR";
	public const string achievement_grand_opening = "ACHIEVEMENT_ID_GRAND_OPENING";
	public const string achievement_30_daily_ace = "ACHIEVEMENT_ID_30_DAILY_ACE";
	public const string achievement_resort_rating_3_stars_x_10 = "ACHIEVEMENT_ID_RESORT_RATING_3_STARS_X_10";
	public const string achievement_diving_master = "ACHIEVEMENT_ID_DIVING_MASTER";
	public const string achievement_boasting_the_best_boars = "ACHIEVEMENT_ID_BOASTING_THE_BEST_BOARS";
	public const string achievement_hugely_helpful = "ACHIEVEMENT_ID_HUGELY_HELPFUL";
	public const string achievement_boating_for_bonuses = "ACHIEVEMENT_ID_BOATING_FOR_BONUSES";
	public const string achievement_profoundly_popular = "ACHIEVEMENT_ID_PROFOUNDLY_POPULAR";
	public const string achievement_dolphin_trainer_novice = "ACHIEVEMENT_ID_DOLPHIN_TRAINER_NOVICE";
	public const string achievement_wholesome_wholesaler = "ACHIEVEMENT_ID_WHOLESOME_WHOLESALER";
	public const string achievement_nautical_knockout = "ACHIEVEMENT_ID_NAUTICAL_KNOCKOUT";
	public const string achievement_resort_rating_3_stars = "ACHIEVEMENT_ID_RESORT_RATING_3_STARS";
	public const string achievement_keeping_up_with_critters = "ACHIEVEMENT_ID_KEEPING_UP_WITH_CRITTERS";
	public const string achievement_greatly_generous = "ACHIEVEMENT_ID_GREATLY_GENEROUS";
	public const string achievement_rock_solid = "ACHIEVEMENT_ID_ROCK_SOLID";
	public const string achievement_10_daily_streak = "ACHIEVEMENT_ID_10_DAILY_STREAK";
	public const string achievement_rocking_out = "ACHIEVEMENT_ID_ROCKING_OUT";
	public const string achievement_sea_me_just_lion_there = "ACHIEVEMENT_ID_SEA_ME_JUST_LION_THERE";
	public const string achievement_trade_empire = "ACHIEVEMENT_ID_TRADE_EMPIRE";
	public const string achievement_star_power = "ACHIEVEMENT_ID_STAR_POWER";
	public const string achievement_artists_retreat = "ACHIEVEMENT_ID_ARTISTS_RETREAT";
	public const string achievement_resort_rating_3_stars_x_25 = "ACHIEVEMENT_ID_RESORT_RATING_3_STARS_X_25";
	public const string achievement_beach_beautifier = "ACHIEVEMENT_ID_BEACH_BEAUTIFIER";
	public const string achievement_clucking_crazy = "ACHIEVEMENT_ID_CLUCKING_CRAZY";
	public const string achievement_rare_birds = "ACHIEVEMENT_ID_RARE_BIRDS";
	public const string achievement_experienced_eventer = "ACHIEVEMENT_ID_EXPERIENCED_EVENTER";
	public const string achievement_the_roar_of_the_boar = "ACHIEVEMENT_ID_THE_ROAR_OF_THE_BOAR";
	public const string achievement_marking_up_the_market = "ACHIEVEMENT_ID_MARKING_UP_THE_MARKET";
	public const string achievement_adventure_seekers = "ACHIEVEMENT_ID_ADVENTURE_SEEKERS";
	public const string achievement_sweeping_seller = "ACHIEVEMENT_ID_SWEEPING_SELLER";
	public const string achievement_critter_keeper = "ACHIEVEMENT_ID_CRITTER_KEEPER";
	public const string achievement_internet_sensation = "ACHIEVEMENT_ID_INTERNET_SENSATION";
	public const string achievement_photo_opter = "ACHIEVEMENT_ID_PHOTO_OPTER";
	public const string achievement_raining_rainbows = "ACHIEVEMENT_ID_RAINING_RAINBOWS";
	public const string achievement_dolphin_trainer_expert = "ACHIEVEMENT_ID_DOLPHIN_TRAINER_EXPERT";
	public const string achievement_honourable_takeover = "ACHIEVEMENT_ID_HONOURABLE_TAKEOVER";
	public const string achievement_on_a_streak = "ACHIEVEMENT_ID_ON_A_STREAK";
	public const string achievement_dedicated_diver = "ACHIEVEMENT_ID_DEDICATED_DIVER";
}
