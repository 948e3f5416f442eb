public enum BUTTON_KIND { OK }

public enum ADS_KIND { ADCOLONY, APPLOVIN }

public enum GAME_STATUS { PLAY, POPUP }

public enum GAME_KIND { ONE, THREE }

public enum POOL_NAME { FEEDBACK }

// Cast from the draw index 0-3 in UIDailyMission, and the ids of the mission table.
public enum DAILY_MISSION { POINT, CONTINUE_WIN, TIMEATTACK, WINS_IN_A_ROW }

public enum REWARD_KIND { DAILY_MISSION, WINS_IN_A_ROWS }

// The values are ids of the message table.
public enum MESSAGE_INDEX { REWARD = 101, WIN_IN_A_ROW = 102 }

public enum AUDIOMIXERGROUP { EFFECT_MASTER }

public enum AUDIOCLIP { DOUBLEPOINT, POPUP }

public enum ADJUST_EVENT { DAILYMISSION, WINSINAROW }

// One age a mission level: AGE_KIND n reads the mission table's column destparam(n + 1).
public enum AGE_KIND { STONE, BRONZE, IRON, MIDDLE, INDUSTRY, MODERN }
