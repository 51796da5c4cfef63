/*
 * Holds the fields of one stored match record as plain public data.
 */
using System;
using UnityEngine;

public class MatchDBInfo
{
	public int id;
	public int team1Id;
	public int team2Id;
	public String date;
	public int typeId;
	public int nrPoints;
	public int nrSets;
	public string result;
}
