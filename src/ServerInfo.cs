/*
 * Holds a server's name, domain and port, marked serializable.
 */
using System;
using UnityEngine;

[Serializable]
public class ServerInfo
{
    public string Name;
    public string Domain;
    public int Port;
}
