/*
 * Runs one horizontal store shelf. initialization sizes the shelf from shelfProduct, fetches each
 * item from the loader component on the same object, lays the items out 0.6 units apart, and looks
 * up CharacterStats and StoreGUI on the "OverSeer" object. An outside caller calls pseudoUpdate
 * each frame. moveLeft and moveRight change the selected index and set sliding, so mover eases all
 * items toward the new offset and enlarges items near x 0. When not sliding, spinner rotates the
 * selected item. The selected item's ProductInfo is written to StoreGUI.currentProduct.
 */
using UnityEngine;
using System.Xml.Serialization;


public class ProductManager : MonoBehaviour
{
    StoreGUI gui;
    CharacterStats CS;
    public string shelfProduct;
    public int shelfMax;
    public bool enabled = true;
    public bool initialized;
    Transform[] products;
    static public int primaryColor;
    static public int secondaryColor;
    public float height; //height of shelf
    public float defaultScale;
    public float maxScale;
    bool sliding = false;
    int horizontalIndex = 0;
    float xPosModifier = 0;
    Quaternion defaultRotation;

    // Use this for initialization

    public void initialization()
    {

        initialized = true;

        enabled = true;
        // An unrecognised shelf name gives 0 here, so the products array is empty.
        shelfMax = productCount();
        products = new Transform[shelfMax];
        scaleRefrence();
        populateShelf();

        // This must come after populateShelf, because the array slots stay null until it fills
        // them.
        StoreGUI.currentProduct = products[horizontalIndex].GetComponent<ProductInfo>();

        CS = GameObject.Find("OverSeer").GetComponent<CharacterStats>();
        
        primaryColor = CS.getPrimaryColor();
        secondaryColor = CS.getSecondaryColor();

        gui = GameObject.Find("OverSeer").GetComponent<StoreGUI>();
        gui.initialize();
        // gui has to be set before this call, since mover calls gui.UpdateGUI. At index 0 the
        // offset is already 0, so no item moves; the call only applies scaling and pushes the
        // current product.
        mover();

    }

    public void pseudoUpdate()
    {
        if (sliding == true)
        {
            mover();
        }
        else
        {
            spinner();
        }
    }

    void mover()
    {
        // The target offset puts the selected item at x 0; for example, index 2 gives -1.2.
        float newXpos = horizontalIndex * -.6f;
        // Each frame covers a tenth of the remaining distance. From 0 toward -1.2 the steps are
        // -0.12, then -0.108, and so on.
        float xPosAdder = (newXpos - xPosModifier) / 10;

        // Once a step falls below 0.001, the whole remainder is taken, so the exact equality check
        // at the end becomes true and sliding stops.
        if (Mathf.Abs(xPosAdder) < .001f)
            xPosAdder = newXpos - xPosModifier;

        xPosModifier += xPosAdder;
        
        foreach (Transform item in products)
        {
            if (item.gameObject == products[horizontalIndex].gameObject)
            {
                StoreGUI.currentProduct = products[horizontalIndex].GetComponent<ProductInfo>();
                gui.UpdateGUI();
            }
            item.position += new Vector3(xPosAdder, 0, 0);
            // An item at x 0 gets ratio 1 and full maxScale. At x ±0.6 it gets 0, and at x 0.3 it
            // gets 0.5.
            float ratio = Mathf.Abs(Mathf.Abs(item.position.x / 0.6f)-1);
            float scaleAdder = ratio * (maxScale - defaultScale);
            item.gameObject.layer = 0;

            // Beyond one slot the ratio would grow again, so those items keep defaultScale.
            if (item.position.x > .6f || item.position.x < -.6f)
            {
                scaleAdder = 0;
            }

            Vector3 newScale = new Vector3(defaultScale + scaleAdder,
                                 defaultScale + scaleAdder,
                                 defaultScale + scaleAdder);
            // This undoes spinner's rotation on every item while sliding.
            item.rotation = defaultRotation;
            item.localScale = newScale;
        }

        if (newXpos == xPosModifier)
            sliding = false;
    }

    void spinner()
    {
        products[horizontalIndex].Rotate(new Vector3(0, 40 * Time.deltaTime, 0), Space.Self);  
    }
    
    public void SetLayer(int num)
    {
        products[horizontalIndex].gameObject.layer = num;
    }
    public void moveLeft()
    {
        if (horizontalIndex > 0)
        {
            horizontalIndex--;
            sliding = true;
        }
    }

    public void moveRight()
    {
        // Both moves stop at the ends of the shelf instead of wrapping.
        if (horizontalIndex < products.Length - 1)
        {
            horizontalIndex++;
            sliding = true;
        }
    }

    public void enableShelf()
    {
        if (!initialized) return;
        foreach (Transform item in products)
        {
            item.gameObject.active = true;
        }
    }
    public void disableShelf()
    {
        foreach (Transform item in products)
        {
            item.gameObject.active = false;
        }
    }

    public void populateShelf()
    {
        for (int count = products.Length, i = 0; i < count; i++)
        {
            products[i] = getItemFromLoader(i);
            // Item i sits at x 0.6·i, which the offset -0.6·index brings to x 0.
            products[i].transform.position = new Vector3(0.6f * i, height, 0);
        }

        defaultRotation = products[0].rotation;
        products[horizontalIndex].localScale = new Vector3(defaultScale, defaultScale, defaultScale);
       
    }

    Transform getItemFromLoader(int index)
    {
        loader find = gameObject.GetComponent<loader>();
        return find.grabProduct(shelfProduct, index);
    }

    int productCount()
    {
        switch (shelfProduct)
        {
            case "helmet": return 10;
            case "jersey": return 8;
            case "pants": return 8;
            case "shoes": return 6;
            case "accessories": return 9;
            case "money": return 3;
            case "i broke": Debug.LogError(" Error ESMYDEE: Invalid shelf name or index"); return 1;
            default: return 0;
        }
    }

    public void scaleRefrence()
    {
        switch (shelfProduct)
        {
            case "helmet": defaultScale = 1.5f; maxScale = 3; break;
            case "jersey": defaultScale = .08f; maxScale = .11f; break;
            case "pants": defaultScale = .08f; maxScale = .13f; break;
            case "shoes": defaultScale = 2.8f; maxScale = 5.02f; break;
            case "accessories": defaultScale = 10f; maxScale = 20f; break;
            case "money": defaultScale = 0.6f; maxScale = 1.5f; break;
            // With 1 and 1, an unknown shelf gets no enlargement at the centre.
            default: defaultScale = 1f; maxScale = 1f; break;
        }
    }

    public void PassCurrentProduct()
    {
        StoreGUI.currentProduct = products[horizontalIndex].GetComponent<ProductInfo>();
        gui.UpdateGUI();
    }

    public string getProductStats(int productIndex)
    {
        print(shelfProduct + " " + productIndex);
        // productIndex must be below shelfMax, because the array is indexed without a check.
        return products[productIndex].GetComponent<ProductInfo>().getStats();
    }
}
