/*
 * Adds a menu entry for this empty game component and makes Unity attach HintJumpsComponentLogic
 * alongside it.
 */
using UnityEngine;

[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/HintJumps")]
[RequireComponent(typeof(HintJumpsComponentLogic))]
public class HintJumpsComponent : SimpleGameComponent 
{

}
