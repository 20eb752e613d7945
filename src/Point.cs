using System;
using System.Xml.Serialization;
using UnityEngine;




//own class to represent x,y coordinate on the map
// Clase que representa las coordenadas x,z en el mapa.
// Seria util para indexar celdas
[Serializable()]
public class Point
{
    //fields
    [SerializeField]
    private int _x;
    /// <summary>
    /// Stored fields are serialized by Unity; x and y only wrap them.
    /// </summary>
    [SerializeField]
    private int _y;

    /// <summary>
    /// Copies the coordinates, so later edits to source do not change this point.
    /// </summary>
    public Point(Point source)
    {
        this._x = source.x;
        this._y = source.y;
    }
    //constructor
    public Point(int x, int y)
    {
        this._x = x;
        this._y = y;
    }

    //properties
    public int x
    {
        get { return _x; }
        set { _x = value; }
    }
    public int y
    {
        get { return _y; }
        set { _y = value; }
    }
}
