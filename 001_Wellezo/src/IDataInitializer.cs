public interface IDataInitializer
{
	//initializes object of this class using JSON data
	void initializeWithData(string data);
}
