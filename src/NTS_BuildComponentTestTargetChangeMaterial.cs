/*
 * Pairs a component identity ID with material type and type strings.
 */
using System;

public struct NTS_BuildComponentTestTargetChangeMaterial
{
	public int NTIdentityIDBuildComponent;
	public string MaterialType;
	public string Type;
}
