/*
 * Decodes a rocket-fire message into a type byte, a position, a direction and an element byte,
 * then spawns a projectile prefab at that position, facing along that direction.
 */
using UnityEngine;

class PlayerFireRocketResponse : Response
{
    

    public byte type;
    public Vector3 pos;
    public Vector3 dir;
    public byte elementType;

    public PlayerFireRocketResponse()
    {

    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        type = buffer.ReadByte();
        // The six shorts hold position then direction, each value scaled by ten.
        short x1 = buffer.ReadShort();
        short y1 = buffer.ReadShort();
        short z1 = buffer.ReadShort();
        short x2 = buffer.ReadShort();
        short y2 = buffer.ReadShort();
        short z2 = buffer.ReadShort();
        elementType = buffer.ReadByte();

        // Dividing by 10 restores one decimal place, so a short of 125 becomes 12.5f and -3
        // becomes -0.3f.
        float px1 = (float)x1 / 10;
        float py1 = (float)y1 / 10;
        float pz1 = (float)z1 / 10;
        pos = new Vector3(px1, py1, pz1);

        float px2 = (float)x2 / 10;
        float py2 = (float)y2 / 10;
        float pz2 = (float)z2 / 10;
        dir = new Vector3(px2, py2, pz2);
    }

    public override void ProcessLogic()
    {

        string path = "RPG_effect/RPG_Grenade_Projectile";
        // Every type value falls into the default branch, so all types load the same prefab path.
        switch (type)
        {
            default:
                {
                    {
                        GameObject bulletPrefab = Resources.Load(path) as GameObject;

                        // Quaternion.LookRotation turns the instance's forward axis toward dir.
                        GameObject bulletInstance =
                            (GameObject)GameObject.Instantiate(bulletPrefab, pos, Quaternion.LookRotation(dir));
                    }                  
                    break;
                }
        }
    }
}
