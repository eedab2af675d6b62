/*
 * Plain field holder: two ids, a type code and three values.
 */
using UnityEngine;

public class cs_update_object_data
{
    public uint net_obj_id;
	public uint acc_id;
	public uint type;
	public int value1;
	public int value2;
	public double value3;
}
