namespace AudiogramModule.Model {
    
    
    ///<summary>
    ///Connection / Startup result enum
    ///</summary>
    public enum AudConnectRes {
        
        ///<summary>
        ///Startup OK.
        ///</summary>
        Ok,
        
        ///<summary>
        ///Module was not registered.
        ///</summary>
        ModuleNotRegistered,
        
        ///<summary>
        ///Too many running copies (or other running modules of the same category).
        ///</summary>
        TooManyRunningModulesOfSameCategory,
        
        ///<summary>
        ///Startup failed.
        ///</summary>
        Error,
    }
}
