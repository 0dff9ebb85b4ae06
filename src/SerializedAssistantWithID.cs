/*
 * Pairs an integer id with a SerializedAssistant reference, storing both as given.
 */
using UnityEngine;

public class SerializedAssistantWithID {
    public int id;
    public SerializedAssistant sa;
    public SerializedAssistantWithID(int _id, SerializedAssistant _sa)
    {
        id = _id;
        sa = _sa;
    }
}
