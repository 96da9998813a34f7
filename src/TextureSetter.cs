/*
 * Gives every child sprite of this object one texture, chosen from the game settings by item kind
 * and the shared texture number.
 */
using UnityEngine;

public class TextureSetter : MonoBehaviour
{
    private Sprite TextureToSet;

    private gameSettings GM;

    public int itemNumber;

    private void Awake()
    {
        GM = GameObject.FindGameObjectWithTag("GameController").GetComponent<gameSettings>();
    }

    private void Start()
    {
        // 0 selects chairs, 1 tables, and any other value floors; all three use the same
        // textureNumber index.
        if (itemNumber == 0)
        {
            TextureToSet = GM.chairTextures[GM.textureNumber];
        }
        else if (itemNumber == 1){
            TextureToSet = GM.tableTextures[GM.textureNumber];
        }
        else
        {
            TextureToSet = GM.floorTextures[GM.textureNumber];
        }

        for (int i = 0; i < transform.childCount; i++)
        {
            // Every child needs a SpriteRenderer.
            transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = TextureToSet;
        }
    }
}
