/*
 * Matchable snake piece. Awake sets its type, marks it matchable and finds the scene's Sound audio
 * source. initialize names it by id and applies one color to both its field and its material.
 */
using UnityEngine;

public class Snake : Matchable
{
    public static float encounterChance = 15;
    public AudioClip hiss;
    public AudioSource sound;

    protected override void Awake()
    {
        base.Awake();
        type = PieceType.Snake;
        matchable = true;
        sound = GameObject.Find("Sound").GetComponent<AudioSource>();
    }

    public void initialize(Color color)
    {
        name = "Snake " + id;
        this.color = color;
        renderer.material.color = color;		
    }

    public override void destroy()
    {
        base.destroy();
    }
}
