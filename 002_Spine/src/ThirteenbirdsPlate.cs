/*
 * Reel variant that, after base initialization, assigns a stencil material to the sibling
 * "stencil" sprite and a second material to its four UnitPlate children, both chosen by the reel
 * index. It then builds four ThirteenbirdsPlateIdem items over those children.
 */
using UnityEngine;

public class ThirteenbirdsPlate : cs_nineSquare_plate
{
    //主要用來區隔出不同效果
    public Material[] StencilMaterials;
    public Material[] RiseUpOrgMaterials;
    public override void initSlot(int startFrame, int index, bool hasFuzzy = false)
    {
        base.initSlot(startFrame, index, hasFuzzy);

        //不同群體使用不同遮罩跟材質效果
        Material stencilMat = null;
        Material roMat = null;
        // Indexes 4, 5 and 6 take the second entry of each array and every other index the first,
        // so both arrays need at least two entries. For example, index 5 uses [1] and index 0 uses
        // [0].
        switch (index)
        {
            default:
                stencilMat = StencilMaterials[0];
                roMat = RiseUpOrgMaterials[0];
                break;
            case 4:
            case 5:
            case 6:
                stencilMat = StencilMaterials[1];
                roMat = RiseUpOrgMaterials[1];
                break;
        }

        SpriteRenderer tSpriteRenderer = transform.parent.Find("stencil").GetComponent<SpriteRenderer>();
        tSpriteRenderer.material = stencilMat;

        for (int i = 0; i < 4;i++){
            SpriteRenderer t2SpriteRenderer = transform.Find("UnitGroup/UnitPlate"+i).GetComponent<SpriteRenderer>();
            t2SpriteRenderer.material = roMat;
        }
    }

    protected override void initSlotPlateIdem(int startFrame)
    {
        atc = new ThirteenbirdsPlateIdem[4];
        for (int i = 0; i < 4; ++i){
            GameObject idem = transform.Find("UnitGroup/UnitPlate"+i).gameObject;
            ThirteenbirdsPlateIdem tmp = new ThirteenbirdsPlateIdem();
            tmp.Create(idem, i);
            atc[i] = tmp;
            // Item 1 is the middle one and shows the given start frame; the others get random
            // frames for the slot type.
            if(i == 1){//中間
                atc[i].setPlate(_slotType, startFrame);
            }
            else{
                atc[i].setPlateRandom(_slotType, false);
            }
        }
    }

    
}
