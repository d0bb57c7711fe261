/*
 * Lists every combination of test kind, ear, masking and outcome as one flat value, so a single
 * field can carry all four.
 */
namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// Values are implicit from None = 0 in declaration order, so inserting or reordering a member
    /// renumbers every member after it; for example AC_Left_Masked_Noresponse is 1 and
    /// BC_Left_Masked_Noresponse is 16.
    /// </summary>
    public enum ComplexTestType
    {
        None,

        /// <summary>
        /// Each single-ear tone block has six members. They run in the same order in every block:
        /// masked and unmasked no response, then masked and unmasked response, then unmasked and
        /// masked unmeasurable.
        /// </summary>
        AC_Left_Masked_Noresponse,
        AC_Left_Unmasked_Noresponse,
        AC_Left_Masked_Response,
        AC_Left_Unmasked_Response,
        AC_Left_Unmasked_Unmeasureable,
        AC_Left_Masked_Unmeasureable,

        AC_Right_Masked_Noresponse,
        AC_Right_Unmasked_Noresponse,
        AC_Right_Masked_Response,
        AC_Right_Unmasked_Response,
        AC_Right_Unmasked_Unmeasureable,
        AC_Right_Masked_Unmeasureable,

        /// <summary>
        /// Binaural blocks have only unmasked members, three each.
        /// </summary>
        AC_Bin_Unmasked_Noresponse,
        AC_Bin_Unmasked_Response,
        AC_Bin_Unmasked_Unmeasureable,

        BC_Left_Masked_Noresponse,
        BC_Left_Unmasked_Noresponse,
        BC_Left_Masked_Response,
        BC_Left_Unmasked_Response,
        BC_Left_Unmasked_Unmeasureable,
        BC_Left_Masked_Unmeasureable,

        BC_Right_Masked_Noresponse,
        BC_Right_Unmasked_Noresponse,
        BC_Right_Masked_Response,
        BC_Right_Unmasked_Response,
        BC_Right_Unmasked_Unmeasureable,
        BC_Right_Masked_Unmeasureable,

        BC_Bin_Unmasked_Noresponse,
        BC_Bin_Unmasked_Response,
        BC_Bin_Unmasked_Unmeasureable,

        /// <summary>
        /// UCL and MCL list the right ear before the left, while AC, BC and IP list the left ear
        /// first, so the ear order differs from block to block.
        /// </summary>
        UCL_Right_Masked_Noresponse,
        UCL_Right_Unmasked_Noresponse,
        UCL_Right_Masked_Response,
        UCL_Right_Unmasked_Response,
        UCL_Right_Unmasked_Unmeasureable,
        UCL_Right_Masked_Unmeasureable,

        UCL_Left_Masked_Noresponse,
        UCL_Left_Unmasked_Noresponse,
        UCL_Left_Masked_Response,
        UCL_Left_Unmasked_Response,
        UCL_Left_Unmasked_Unmeasureable,
        UCL_Left_Masked_Unmeasureable,

        UCL_Bin_Unmasked_Noresponse,
        UCL_Bin_Unmasked_Response,
        UCL_Bin_Unmasked_Unmeasureable,

        MCL_Right_Masked_Noresponse,
        MCL_Right_Unmasked_Noresponse,
        MCL_Right_Masked_Response,
        MCL_Right_Unmasked_Response,
        MCL_Right_Unmasked_Unmeasureable,
        MCL_Right_Masked_Unmeasureable,

        MCL_Left_Masked_Noresponse,
        MCL_Left_Unmasked_Noresponse,
        MCL_Left_Masked_Response,
        MCL_Left_Unmasked_Response,
        MCL_Left_Unmasked_Unmeasureable,
        MCL_Left_Masked_Unmeasureable,

        MCL_Bin_Unmasked_Noresponse,
        MCL_Bin_Unmasked_Response,
        MCL_Bin_Unmasked_Unmeasureable,

        /// <summary>
        /// IP blocks have no binaural members.
        /// </summary>
        IP_Left_Masked_Noresponse,
        IP_Left_Unmasked_Noresponse,
        IP_Left_Masked_Response,
        IP_Left_Unmasked_Response,
        IP_Left_Unmasked_Unmeasureable,
        IP_Left_Masked_Unmeasureable,

        IP_Right_Masked_Noresponse,
        IP_Right_Unmasked_Noresponse,
        IP_Right_Masked_Response,
        IP_Right_Unmasked_Response,
        IP_Right_Unmasked_Unmeasureable,
        IP_Right_Masked_Unmeasureable,

        /// <summary>
        /// Speech members record only responses, with no no-response or unmeasurable variants;
        /// Speech_Left_SDu_Response is 73.
        /// </summary>
        Speech_Left_SDu_Response,
        Speech_Left_SDu_Masked_Response,       
        Speech_Right_SDu_Response,         
        Speech_Right_SDu_Masked_Response,   
           
        /// <summary>
        /// SDu, SDa, SRT, SRTa and DL_DV each have a masked and an unmasked member for each ear.
        /// </summary>
        Speech_Left_SDa_Response,       
        Speech_Left_SDa_Masked_Response,  
         
        Speech_Right_SDa_Response,       
        Speech_Right_SDa_Masked_Response, 
      
        Speech_Left_SRT_Response,
        Speech_Left_SRT_Masked_Response,    
         
        Speech_Right_SRT_Response,   
        Speech_Right_SRT_Masked_Response,      

        Speech_Left_SRTa_Response,  
        Speech_Left_SRTa_Masked_Response,     
           
        Speech_Right_SRTa_Response,     
        Speech_Right_SRTa_Masked_Response,

        Speech_Left_DL_DV_Response,       
        Speech_Left_DL_DV_Masked_Response,
              
        Speech_Right_DL_DV_Response,        
        Speech_Right_DL_DV_Masked_Response,
      
        /// <summary>
        /// Speech UCL and MCL have no masked members; Speech_Right_MCL_Response, the last member,
        /// is 96.
        /// </summary>
        Speech_Left_UCL_Response,       
        Speech_Right_UCL_Response, 
           
        Speech_Left_MCL_Response,   
        Speech_Right_MCL_Response, 
    }
}
