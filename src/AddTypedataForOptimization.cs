/*
 * Optimization modes, with None at -1 below Render at 0.
 */
using UnityEngine;

public enum AddTypedataForOptimization {None=-1,Render=0,OneObject,ParentChildren }
