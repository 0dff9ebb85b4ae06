/*
 * Exposes static iCloud-style file helpers that touch no storage. Path queries return an empty
 * string, listing and reading return null, exists reports false, and delete and write report
 * success.
 */
using UnityEngine;
using System.Xml.Serialization;

public class P31iCloudFileWrapper : MonoBehaviour {

    /// GetiCloudPath
    public static string GetiCloudPath() {
		return string.Empty ;
	}
	
	/// listAllFiles
	public static string[] listAllFiles() {
		return null ;
	}
	
	/// exists
	public static bool exists( string file ) {
		return false ;
	}

    /// delete
    public static bool delete( string file ) {
		return true ;
	}
	
	/// writeAllBytes
	public static bool writeAllBytes( string file, byte[] bytes ) {
        return true;
    }
	
	/// readAllBytes
    public static byte[] readAllBytes( string file ) {
		return null ;
	}
}
