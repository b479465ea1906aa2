/*
 * HOB and four items actions: clicks in the intro, HOB and outro phases, plus the final item and a
 * hint.
 */
using UnityEngine;

public enum HOBAnd4ItemsObjectActionEnum {

	IntroPhaseSceneObjectClick,

	IntroPhasePanelObjectClick,

	HOBPhaseObjectClick,

	OutroPhaseSceneObjectClick,

	OutroPhasePanelObjectClick,

	FinalItemClick,

	Hint
}
