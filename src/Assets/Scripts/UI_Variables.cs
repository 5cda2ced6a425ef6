/*
 * Keeps a static map from variable names to integers. reconstructCache with null calls itself once
 * with a copy of the current keys, and a non-null argument does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class UI_Variables : MonoBehaviour {

	public UI_Variables () {

	}

	private static Dictionary<string,int> variables = new Dictionary<string,int>();

	public static void reconstructCache (string[] variableNames) {
		if(variableNames == null) {
			string[] keys = new string[variables.Keys.Count];
			variables.Keys.CopyTo(keys,0);
			reconstructCache(keys);
		}

	}

	public static void setVariable (string variableName, int value) {
		try{
		} catch (Exception) {

		}
	}
}
