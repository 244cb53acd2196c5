/// <summary>
/// Keeps one shared static login result string, which callers set with SetLoginResult and clear
/// with LoginReset; the two checks classify it by prefix, so one result counts as logged in or as
/// an error.
/// </summary>
public class GameAuthData
{
	public GameAuthData()
	{
	}

	private static string LoginPrefix = Utils.Crypt("152241051238549203853193069").ToUpper();
	private static string loginResult = string.Empty;

	public static void LoginReset()
	{
		loginResult = string.Empty;
	}

	public static void SetLoginResult(string _result, string _token)
	{    
		loginResult = _result;
	}

	public static bool IsLoggedIn()
	{
		if(loginResult == null)
			return false;

		// Success means the result starts with the uppercased Utils.Crypt value, which is computed
		// once when the class is first used.
		return (bool)(loginResult.StartsWith(LoginPrefix));
	}

	public static bool IsLoginError()
	{
		if(loginResult == null)
			return false;

		return (bool)(loginResult.StartsWith("ERROR"));
	}

	public static string GetLoginResult()
	{
		return loginResult;
	}
}
