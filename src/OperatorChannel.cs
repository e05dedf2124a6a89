/// <summary>
/// Numbers distribution channels 0 to 17 in a row, then a second range from 99 to 102.
/// </summary>
public enum OperatorChannel
{
    ADCN = 0,
    Adwo,
    Amazon,
    AndroidMarket,
    APKxyz,
    AppChina,
    GetJar,
    SMart,
    Umeng,
    Samsung,
    SJ91,
    Jifeng,
    Anzhi,
    Hami,
    Jifeng2,
    TStore,
    LG,
    KT,
    
    UnOffical = 99,
    ASUS = 100,
    HTC,

    Unalis = 102 ,
};  
