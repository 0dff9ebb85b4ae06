/*
 * Graph node that carries only a type, which is NONE until assigned.
 */
using UnityEngine;

public class GraphNode
{
    // 节点类型
    public EGraphNodeType Type = EGraphNodeType.NONE;
    
    public GraphNode()
    {
    }
}
