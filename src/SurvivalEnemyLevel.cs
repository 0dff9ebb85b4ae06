using UnityEngine;

public class SurvivalEnemyLevel : MonoBehaviour
{
    protected float enemyLevel;
    protected UILabel label;

    public SurvivalEnemyLevel()
    {
    }

    // Use this for initialization
    void Start()
    {
        // A level of -1 marks that no level has been shown yet, and the label starts blank.
        enemyLevel = -1;

        label = GetComponent<UILabel>();
        label.text = string.Empty;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
