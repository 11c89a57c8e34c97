/*
 * Holds a single public static name value that any code can change.
 */
namespace MyTools
{
public 	class Config
	{
	
	
      	static public string	Name="SuperClip";  
	
	
		
    }
}
