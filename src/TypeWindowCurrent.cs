/*
 * Window kinds from Shop at 0; None is set to -1.
 */
using UnityEngine;

public enum TypeWindowCurrent {
	Shop,
	Storage,
	Kitchen, 
	ManCommands,
	CarCommands,
	ActiveAction, 
	

	None=-1};
