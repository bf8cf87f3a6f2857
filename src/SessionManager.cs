/*
 * Keeps one static, process-wide current level index, starting at zero.
 */
using UnityEngine;

public class SessionManager{

	public static int currentLevel = 0;


}
