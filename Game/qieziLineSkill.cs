/*
 * Adds nothing to MovingKilling; its behaviour comes entirely from the base.
 */
using UnityEngine;

public class qieziLineSkill : MovingKilling {
	
}
