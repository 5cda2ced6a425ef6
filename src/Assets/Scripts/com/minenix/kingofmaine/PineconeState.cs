namespace com.minenix.kingofmaine
{
    public enum PineconeState
    {
        PROP,
        FLYING
    }
}
