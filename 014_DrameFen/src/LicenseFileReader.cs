namespace DrameFen
{

    /// <summary>
    /// The four enums number their fields independently, so the same number names a different field
    /// in each set. Every value is given explicitly, so reordering members keeps the numbers;
    /// editing a number changes which field it identifies.
    /// </summary>
    public enum PP_VAR_CHAR : int
    {
        VAR_COMPANY     = 1,  //CString , Max... 63 characters 
        VAR_NAME        = 2,  //CString , Max... 63 characters
        VAR_ADDRESS1    = 3,  //CString , Max... 63 characters
        VAR_ADDRESS2    = 4,  //CString , Max... 63 characters
        VAR_ADDRESS3    = 5,  //CString , Max... 63 characters
        VAR_PHONE1      = 6,  //CString , Max... 31 characters
        VAR_PHONE2      = 7,  //CString , Max... 31 characters
        VAR_SERIAL_TEXT = 8,  //CString , Max... 15 characters , register time
        VAR_EXPIRE_TYPE = 9,  //CString , Max... 31 characters

        VAR_UDEF_CHAR_1 = 10, //CString , Max... 31 characters
        VAR_UDEF_CHAR_2 = 11, //CString , Max... 31 characters
        VAR_UDEF_CHAR_3 = 12, //CString , Max... 31 characters
        VAR_UDEF_CHAR_4 = 13, //CString , Max... 31 characters
        VAR_UDEF_CHAR_5 = 14, //CString , Max... 31 characters
        VAR_UDEF_CHAR_6 = 15, //CString , Max... 31 characters
        VAR_UDEF_CHAR_7 = 16, //CString , Max... 31 characters
        VAR_UDEF_CHAR_8 = 17, //CString , Max... 31 characters
        VAR_UDEF_CHAR_9 = 18, //CString , Max... 31 characters
        VAR_UDEF_CHAR_10 = 19, //CString , Max... 31 characters
        /// <summary>
        /// Marked never use, yet it keeps its number so the later members stay at 21 to 33.
        /// </summary>
        VAR_EZTRIAL_COMPNO_DRIVE = 20,// never use
        VAR_EZTRIAL_SYSDIR_FILENAME = 21,
        VAR_EZTRIG_COMPNO_DRIVE = 22,
        VAR_EZTRIAL_REG_ALIAS1  = 23,
        VAR_EZTRIAL_REG_ALIAS2  = 24,
        VAR_EZTRIG_DLG_LABELS   = 25,
        VAR_AUTOCL_PROXY_ADDR   = 26,
        VAR_AUTOCL_URL_VISIT    = 27,
        VAR_AUTOCL_URL_BUYNOW   = 28,
        VAR_AUTOCL_URL_UNLOCK   = 29,
        VAR_AUTOCL_URL_REGISTER = 30,
        VAR_EZTRIAL_COMPNO_FILE = 31,
        VAR_EZTRIG_COMPNO_FILE  = 32,
        VAR_LICENSEPW           = 33,
    };
    public enum PP_VAR_DATE : int
    {
        /// <summary>
        /// time_t values count seconds since 1970-01-01 UTC, so a date one day later is 86400
        /// larger.
        /// </summary>
        VAR_EXP_DATE_SOFT  = 1,//time_t, seconds
        VAR_EXP_DATE_HARD  = 2,//time_t, seconds
        VAR_LAST_DATE      = 3,//time_t, seconds
        VAR_LAST_TIME      = 4,//time_t, seconds
        VAR_UDEF_DATE_1    = 5,//time_t, seconds
        VAR_UDEF_DATE_2    = 6,//time_t, seconds
        VAR_UDEF_DATE_3    = 7,//time_t, seconds
        VAR_UDEF_DATE_4    = 8,//time_t, seconds
        VAR_UDEF_DATE_5    = 9,//time_t, seconds
    };
    public enum PP_VAR_NUM : int
    {
        VAR_SERIAL_NUM      = 1, //1, 2, ...
        VAR_EXP_COUNT       = 2, //trial counter
        VAR_EXP_LIMIT       = 3, //trial limit
        VAR_LAN_COUNT       = 4, //LAN license counter
        VAR_LAN_LIMIT       = 5, //LAN license limit
        VAR_INSTALL_COUNT   = 6, //for Installation licensing
        VAR_INSTALL_LIMIT   = 7, //for Installation licensing
        VAR_AUTHORIZED_COMPS= 8, //computer licenses
        VAR_UDEF_NUM_1      = 9, //user defined
        VAR_UDEF_NUM_2      = 10,
        VAR_UDEF_NUM_3      = 11,
        VAR_UDEF_NUM_4      = 12,
        VAR_UDEF_NUM_5      = 13,
        /// <summary>
        /// Marked never use, but it still holds 14 so the members after it keep their numbers.
        /// </summary>
        VAR_LF_CHECKSUM     = 14, //never use
        VAR_EZTRIAL_SOFT_BINDING = 15, //soft binding
        VAR_EZTRIAL_HARD_BINDING = 16, //hard binding
        VAR_EZTRIAL_COMPNO_THRESHOLD = 17,
        VAR_EZTRIAL_CONVERT_COPIES   = 18,
        VAR_EZTRIAL_UPDATE_LAST_TIME = 19,
        VAR_EZTRIAL_COMPNO_ALGORITHMS = 20,
        VAR_EZTRIAL_FILE_VERSION      = 21,
        VAR_EZTRIG_FLAGS              = 22,
        VAR_EZTRIG_COMPNO_ALGORITHMS  = 23,
        VAR_EZTRIG_SEED               = 24,
        VAR_EZTRIG_REGKEY2SEED        = 25,
        VAR_EZTRIAL_DAYS_TO_RUN       = 26,
        VAR_EZTRIAL_TIMES_TO_RUN      = 27,
        VAR_LICENSEID                 = 28,
        VAR_CUSTOMERID                = 29,
    };
    /// <summary>
    /// The values here are neither sequential nor unique. VAR_USER_DEF_1 and VAR_USER_DEF_3 both
    /// equal 10, so they compare equal, and converting 10 back to a name yields only one of them.
    /// </summary>
    public enum PP_ENUM_VERS : int
    {
        VAR_PRODUCT     = 11,  //CString , Max... 63 characters 
        VAR_DISTRIBUTOR = 12,  //CString , Max... 63 characters
        VAR_USER_DEF_1  = 10,
        VAR_USER_DEF_2  = 9,
        VAR_USER_DEF_3  = 10,
        VAR_USER_DEF_4  = 5,
    };
}
