/*
 * Declares integer codes exchanged with ad, purchase and Play Games plugins. Most members carry
 * explicit values, so each keeps its number even if members are reordered.
 */
using UnityEngine;



public enum GADBannerSize
{
	BANNER = 1,
	SMART_BANNER = 2,
	FULL_BANNER = 3,
	LEADERBOARD = 4,
	MEDIUM_RECTANGLE = 5
}

public enum GADInAppResolution
{
	RESOLUTION_SUCCESS = 0 ,
	RESOLUTION_FAILURE = 1,
	RESOLUTION_INVALID_PRODUCT = 2 ,
	RESOLUTION_CANCELLED = 3 ,
}





/// <summary>
/// The values -1, 0 and 1 follow the standard Android activity results, and the game-specific codes
/// start at 10001.
/// </summary>
public enum GP_GamesActivityResultCodes {
	// Standard Android results:
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1,
	
	// Game-specific results:
	RESULT_RECONNECT_REQUIRED = 10001,
	RESULT_SIGN_IN_FAILED = 10002,
	RESULT_LICENSE_FAILED = 10003,
	RESULT_APP_MISCONFIGURED = 10004,
	RESULT_LEFT_ROOM = 10005,
	RESULT_NETWORK_FAILURE = 10006,
	RESULT_SEND_REQUEST_FAILED = 10007,
	RESULT_INVALID_ROOM = 10008
}


public enum GPAchievementState
{
	STATE_UNLOCKED = 0,
	STATE_REVEALED = 1,
	STATE_HIDDEN = 2
}

public enum GPAchievementType
{
	TYPE_STANDARD = 0,
	TYPE_INCREMENTAL = 1
}


/// <summary>
/// Members are listed in reverse, but only the explicit values count: TODAY is 0, WEEK is 1 and
/// ALL_TIME is 2.
/// </summary>
public enum GPBoardTimeSpan
{
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
}


public enum GPCollectionType
{
	GLOBAL = 0,
	FRIENDS = 1
}


/// <summary>
/// With no explicit values, these are numbered 0 to 3 in declaration order, so reordering them
/// changes their meaning.
/// </summary>
public enum GPConnectionState
{
	STATE_UNCONFIGURED,
	STATE_DISCONNECTED,
	STATE_CONNECTING,
	STATE_CONNECTED
}

public enum GPGameRequestType
{
	TYPE_GIFT = 1,
	TYPE_WISH = 2
}

public enum GPLogLevel {
	VERBOSE = 0,
	INFO = 1,
	WARNING = 2,
	ERROR = 3
}


/// <summary>
/// The numbering has gaps (8 to 13, and 16 to 1999), so these values cannot be treated as one
/// contiguous range.
/// </summary>
public enum GP_AppStateStatusCodes {
	STATUS_OK = 0,
	STATUS_INTERNAL_ERROR = 1 ,
	STATUS_CLIENT_RECONNECT_REQUIRED = 2 ,
	STATUS_NETWORK_ERROR_STALE_DATA = 3 ,
	STATUS_NETWORK_ERROR_NO_DATA = 4,
	STATUS_NETWORK_ERROR_OPERATION_DEFERRED = 5,
	STATUS_NETWORK_ERROR_OPERATION_FAILED = 6 ,
	STATUS_DEVELOPER_ERROR = 7,
	STATUS_INTERRUPTED = 14,
	STATUS_TIMEOUT = 15,
	STATUS_WRITE_OUT_OF_DATE_VERSION = 2000,
	STATUS_WRITE_SIZE_EXCEEDED = 2001,
	STATUS_STATE_KEY_NOT_FOUND = 2002,
	STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003
}
