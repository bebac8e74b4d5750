namespace SdkStub { }
