/// <summary>
/// Defines integer codes for Android activity results, dialog outcomes and zero-based months, where
/// JANUARY is 0 and DECEMBER is 11.
/// </summary>
public enum AdroidActivityResultCodes
{
		RESULT_OK = -1,
		RESULT_CANCELED = 0,
		RESULT_FIRST_USER = 1    
}

public enum AndroidDialogResult
{
	YES=0,
	NO = 1,
	RATED = 2,
	REMIND = 3,
	DECLINED = 4,
	CLOSED= 5
}



public enum AndroidMonth
{
	JANUARY = 0,
	FEBRUARY = 1,
	MARCH = 2,
	APRIL = 3,
	MAY = 4,
	JUNE = 5,
	JULY = 6,
	AUGUST = 7,
	SEPTEMBER = 8,
	OCTOBER = 9,
	NOVEMBER = 10,
	DECEMBER = 11
}
