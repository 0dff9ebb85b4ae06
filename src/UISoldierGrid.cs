using UnityEngine;

/// <summary>
/// Grid of companion cards filtered by race: ListSoldier(-1) shows all, 0..2 only warriors,
/// rangers or magicians (RoleBase.Race).
/// </summary>
public class UISoldierGrid : MonoBehaviour
{
    public void ListSoldier(int race)
    {
        foreach (RoleBase card in GetComponentsInChildren<RoleBase>(true))
        {
            bool show = card.mRole != null && (race == -1 || RoleBase.RaceType((ECreatureType)card.mRole.mType) == (RoleBase.Race)race);
            NGUITools.SetActive(card.gameObject, show);
        }
        GetComponent<UIGrid>().repositionNow = true;
    }
}
