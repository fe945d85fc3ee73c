/*
 * Three states numbered out of order: pos -1, none 0, cell 1.
 */
using UnityEngine;

public enum myVariation{pos=-1, cell=1, none=0}
