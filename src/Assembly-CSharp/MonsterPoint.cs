using UnityEngine;

public class MonsterPoint : MonoBehaviour
{
    public GameObject modelVisualize;
    public bool isPlayerRoom; //Если монстр появится в этой точке, то скример

    public Transform[] nextPoints;

    private void Start()
    {
        modelVisualize.SetActive(false);
    }
}
