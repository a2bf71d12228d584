/*
 * Static state kept across scenes: browsed mask, worn mask, profile picture and game mode.
 */
using UnityEngine;

public class Singletone {

	public static Texture2D ProfilePic;
	public static Masks SelectedMask = Masks.None;
    public static Masks Mask = Masks.None;
    public static GameMode GameMode = global::GameMode.None;
}
