/*
 * Names three timings: on state enter, on state exit, or after entering.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public enum WhenToReset
{
	OnStateEnter,
	OnStateExit,
	TimeAfterEnter
}
