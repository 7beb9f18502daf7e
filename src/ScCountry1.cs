/*
 * Adds no members of its own; all behaviour comes from ScTetriBlock.
 */
using UnityEngine;

public class ScCountry1 : ScTetriBlock {
	
}
