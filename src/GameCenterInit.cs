/*
 * Unity component whose Start, playerAuthenticated and OnDisable bodies are empty, so it does
 * nothing.
 */
using UnityEngine;

public class GameCenterInit : MonoBehaviour
{
	private void Start()
	{
	}

	private void playerAuthenticated()
	{

	}

	private void OnDisable()
	{
	}
}
