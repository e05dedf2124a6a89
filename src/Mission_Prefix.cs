 /// <summary>
 /// Names mission text kinds Stage, Success and Fail, numbered 0 to 2.
 /// </summary>
 public enum Mission_Prefix
{
    Stage = 0 ,
    Success ,
    Fail ,
};
