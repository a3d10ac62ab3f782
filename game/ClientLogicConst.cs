/*
 * Holds the constant data that ClientLogic.Init loads from a bundled asset.
 */
using static Entity;

public class ClientLogicConst
{
    public static ClientLogicConstData _data;
}
