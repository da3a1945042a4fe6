/*
 * Holds a global sharing switch and a Share call that asks the Photographer instance for a
 * screenshot with a message. It passes ImageShare.DoShare as the share step and hands onComplete
 * along.
 */
using UnityEngine;
using System;

public class SharingManager {
    /// <summary>
    /// To keep our apps approvable on iTunes (for example, no referring to other app stores or linking to our website), all forms of social networking can be switched off through this flag.
    /// </summary>
    /// <value><c>true</c> if sharing enabled; otherwise, <c>false</c>.</value>
    public static bool SharingEnabled = true;

    /// <summary>
    /// Takes a screenshot and prepares it for sharing
    /// </summary>
    /// <param name="imgName">Image name.</param>
    /// <param name="message">Share Dialog message.</param>
    /// <param name="onComplete">On complete. Null if none</param>
	public static void Share(string imgName, string message, Action onComplete) {
		Photographer.instance.TakeScreenshotWithMessage(imgName, message, ImageShare.DoShare, onComplete);
    }
}
