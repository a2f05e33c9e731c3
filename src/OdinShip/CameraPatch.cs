/*
 * Raises the game camera's boat zoom limit while the local player controls a ship.
 */
using HarmonyLib;

namespace OdinShip;

[HarmonyPatch]
public static class CameraPatch
{
	public static float newMaxBoatZoom = 32f; // escolha seu valor preferido

	[HarmonyPatch(typeof(GameCamera), "UpdateCamera")]
	[HarmonyPostfix]
	public static void UpdateCamera_Postfix(GameCamera __instance)
	{
		if (Player.m_localPlayer != null && 
		    Player.m_localPlayer.GetControlledShip() != null
		   )
		{
			// This is set after every camera update, so the value is reapplied each frame.
			__instance.m_maxDistanceBoat = newMaxBoatZoom;
		}
	}
}
