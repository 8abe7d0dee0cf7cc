/*
 * Fills the battle stats panel from a PlayerBatlleStats once, when PassarPersonagem is called. The
 * values are a snapshot and are not refreshed while the panel stays open. The name shown is the
 * component's GameObject name, and the portrait reuses the sprite of its Image.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StatsViewBattle : MonoBehaviour
{
    private PlayerBatlleStats MyPerson;
    public TextMeshProUGUI Name,Lvl,Hp,Mp,For,Dmg,Def,Vel;
    public Image Image;

    public void PassarPersonagem(PlayerBatlleStats Personagem)
    {
        MyPerson = Personagem;
        HudStats();
    }

    private void HudStats()
    {
        Name.text = MyPerson.name;
        Lvl.text = MyPerson.Entity.Nivel.ToString();
        Hp.text = MyPerson.Entity.HpAtual.ToString()+"/"+MyPerson.Entity.Hp.ToString();
        Mp.text = MyPerson.Entity.MpAtual.ToString()+"/"+MyPerson.Entity.Mp.ToString();
        For.text = MyPerson.Entity.Str.ToString();
        Dmg.text = MyPerson.Entity.Dmg.ToString();
        Def.text = MyPerson.Entity.Def.ToString();
        Vel.text = MyPerson.Entity.Vel.ToString();
        Image.sprite = MyPerson.Sprite.sprite;
    }
}
