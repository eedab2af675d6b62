using UnityEngine;

/// <summary>
/// Poke activity. Every handler is empty, so opening it or acting on it does nothing.
/// </summary>
public class cs_activity_poke_event : cs_activity_base_event,cs_activity_interface
{
	public cs_activity_poke_event(cs_activity_data_xml data) : base(data){}

	#region content with C2S protocol and wait S2C protocol
	
	public void open(object[] param) // call C2S or S2C protocol and wait S2C or open UI via C2S protocol
	{
		
	}
	
	public void go(object[] param) // open other UI event
	{
		
	}
	
	public void collect(object[] param) // call C2S or S2C protocol and wait S2C or check UI via C2S protocol
	{
		
	}
	
	public void collectComplete(object[] param) // call C2S or S2C protocol and wait S2C or check UI via C2S protocol
	{
		
	}
	
	public void leave() // close UI and clear data
	{
		
	}
	
	#endregion
	
	#region content only with C2S protocol
	
	public void updateData(object[] param)
	{
		
	}
	
	public void check() // check when clicking button
	{
		
	}
	
	#endregion
}
