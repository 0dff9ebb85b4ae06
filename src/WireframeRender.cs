/*
 * Draws the triangle edges of registered objects as lines with immediate-mode GL after the camera
 * this component sits on finishes rendering. Objects register through the static AddMesh and
 * RemoveMesh, which act on the most recently awakened instance and do nothing before any Awake. A
 * shared hidden material is created once and reused.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class WireframeRender : MonoBehaviour
{
    private static WireframeRender sInstance = null;
    private static Material lineMaterial;
    private static Color lineColor;

    private List<GameObject> mObjects;

    // Use this for initialization
    void Awake()
    {
        mObjects = new List<GameObject>();
        CreateLineMaterial();

        sInstance = this;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnPostRender()
    {
        lineMaterial.SetPass(0);
        lineMaterial.SetColor("_TintColor", Color.red);

        foreach (GameObject go in mObjects)
        {
            RenderMesh(go);
        }
    }

    private void RenderMesh(GameObject obj)
    {
        // draw mesh to screen
        GL.PushMatrix();
        // Multiplying by the object's local-to-world matrix lets the mesh's local vertices be sent
        // unchanged.
        GL.MultMatrix(obj.transform.localToWorldMatrix);
        GL.Begin(GL.LINES);

        MeshFilter mf = obj.GetComponent<MeshFilter>();
        Vector3[] vv = mf.mesh.vertices;

        int[] pp = mf.mesh.triangles;
        // Each triangle gives three edges as six vertices in GL.LINES pairs, so edges shared by
        // two triangles are drawn twice. The object needs a MeshFilter.
        for (int i = 0; i < pp.Length / 3; ++i)
        {
            Vector3 p1 = vv[pp[i * 3]];
            Vector3 p2 = vv[pp[i * 3 + 1]];
            Vector3 p3 = vv[pp[i * 3 + 2]];

            GL.Vertex(p1);
            GL.Vertex(p2);
            GL.Vertex(p2);
            GL.Vertex(p3);
            GL.Vertex(p3);
            GL.Vertex(p1);
        }

        GL.End();
        GL.PopMatrix();
    }

    static void CreateLineMaterial()
    {
        if (!lineMaterial)
        {
            lineMaterial = new Material(Shader.Find("iPhone/SingleColor"));
            // HideAndDontSave keeps the material hidden and unsaved, and the static field keeps it
            // across instances.
            lineMaterial.hideFlags = HideFlags.HideAndDontSave;
            lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
        }

        lineColor = new Color(1, 0, 0, 1);
    }

    public static void AddMesh(GameObject go)
    {
        if (null != sInstance && null != go && !sInstance.mObjects.Contains(go))
        {
            sInstance.mObjects.Add(go);
        }
    }

    public static void RemoveMesh(GameObject go)
    {
        if (null != sInstance && null != go && sInstance.mObjects.Contains(go))
        {
            sInstance.mObjects.Remove(go);
        }
    }
}
