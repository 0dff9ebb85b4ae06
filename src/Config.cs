/*
 * Holds a server IP address and port, exposed through read-only getters.
 */
using UnityEngine;
using System.IO;

public class Config {

    private System.IO.Stream stream;

    string ip;

    int port;

	public void Load() {
	}

    public string GetIP()
    {
        return ip;
    }

    public int GetPort()
    {
        return port;
    }
 

}
