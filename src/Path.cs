using UnityEngine;

[ExecuteInEditMode]
public class Path : MonoBehaviour
{
    //All the transform nodes of path
    public Transform[] nodes;


    void Start ()
    {
        // (first itterator) gameobject
        // (second itterator) transform
        // > gameobject > children
        Transform[] potentialNodes = GetComponentsInChildren<Transform>();
        // Index 0 is this object's own transform, so it is skipped. Nodes keep hierarchy order.
        nodes = new Transform[potentialNodes.Length - 1];

        for (int i=0; i<nodes.Length; i++)
            nodes[i] = potentialNodes[i + 1];
	
	}


    void Update()
    {
        for (int i=0; i<nodes.Length; i++)
            Debug.DrawLine(nodes[i].position - Vector3.down, nodes[(i + 1) % nodes.Length].position - Vector3.down, new Color(1f, 1f, 1f, 0.2f));
    }
}
