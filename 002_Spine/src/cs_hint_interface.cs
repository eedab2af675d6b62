/*
 * Contract for queueing hints, showing the next one, and switching enable and delay states on and
 * off.
 */
using System.Collections;

public interface cs_hint_interface 
{ 
	void puchHint( ArrayList args ); 
	bool hasHint(); 
	void showNext();
	
	void enable( bool bEnable ); 
	bool isEnable(); 
	void delay( bool bEnable ); 
	bool isDelay(); 
	void cleatAchClientControlList(); 
}
