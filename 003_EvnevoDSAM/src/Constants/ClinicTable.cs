namespace Evnevo.DSAM.Constants
{
    public enum ClinicTable
    {
        MRData,     // MR
        BHDData,    // BHD        
        DDData      // DD   
    }
}
