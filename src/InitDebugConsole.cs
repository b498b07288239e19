/*
 * Component whose Awake runs the static LoadDebugConsole, which can also be called directly.
 */
using UnityEngine;
using Opencoding.Console;

public class InitDebugConsole : MonoBehaviour
{
	public static void LoadDebugConsole()
	{
	}

	void Awake()
	{
		LoadDebugConsole();
	}
}
