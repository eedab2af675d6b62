/*
 * Inspector component for the large table tile; it adds no fields or behavior to ObjectMainTable.
 */
using UnityEngine;
using HeavyDutyInspector;

public class ObjectBigMainTable : ObjectMainTable
{
}
