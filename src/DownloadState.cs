/*
 * Download stages numbered 0–2, with begin at 0 as the default value.
 */
using UnityEngine;

public enum DownloadState
{
	begin,
	downloading,
	downloaded,
}
