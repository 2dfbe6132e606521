/*
 * Splits a line on any character of split and succeeds only for exactly two parts, so "a=b=c"
 * returns false and leaves the refs unchanged.
 */
namespace PrideLor.Client.Common
{
public class StringHelp
{
    public StringHelp()
	{
	}
	public static bool DepartString(string curline,ref string key,ref string value, string split)
	{
		if(curline.Length>0)
		{
			string[] splitChar = curline.Split(split.ToCharArray());
			if(splitChar.Length==2)
			{
				key=splitChar[0];
				value=splitChar[1];
				return true;
			}
		}
	    return false;
	}
}
}
